namespace do2
{
    /// <summary>
    /// A keyed cache of values (MBA.eBx); the generic form of lzI.xz1. Callers use no member of
    /// it yet.
    /// </summary>
    public interface loI<TKey, TValue>
    {
    }
}
