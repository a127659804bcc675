namespace MryA
{
    public class pryg
    {
    }
}
