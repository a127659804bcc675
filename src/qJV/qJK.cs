namespace qJV
{
    public interface qJK
    {
    }
}
