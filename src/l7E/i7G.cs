namespace l7E
{
    public abstract class i7G
    {
    }
}
