namespace PtI
{
    public interface Ft1
    {
    }
}
