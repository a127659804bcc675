namespace dAS7
{
    public abstract class rASk
    {
    }
}
