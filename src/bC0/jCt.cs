namespace bC0
{
    public class jCt
    {
    }
}
