namespace SzW
{
    public class rz2
    {
    }
}
