namespace CyeG
{
    public class Rye3
    {
    }
}
