namespace iej
{
    public interface eew
    {
    }
}
