namespace YAuI
{
    public abstract class BAuV : dAS7.rASk
    {
    }
}
