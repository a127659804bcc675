namespace uQ8
{
    public class YQa
    {
    }
}
