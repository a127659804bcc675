namespace nxde
{
    public class UxdK
    {
    }
}
