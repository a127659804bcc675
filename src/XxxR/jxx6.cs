namespace XxxR
{
    public abstract class jxx6
    {
    }
}
