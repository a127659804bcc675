namespace GVD
{
    public class dVe
    {
    }
}
