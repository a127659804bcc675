namespace SyMy
{
    public class ByMI
    {
    }
}
