namespace mEc
{
    public class hEL
    {
    }
}
