namespace Ppf
{
    public interface opO
    {
    }
}
