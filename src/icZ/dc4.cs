namespace icZ
{
    public class dc4
    {
    }
}
