namespace oM1j
{
    public class fM1T
    {
    }
}
