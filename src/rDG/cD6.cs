namespace rDG
{
    /// <summary>
    /// A cache of values by key (rte.TDz). Nothing calls through the interface itself.
    /// </summary>
    public interface cD6<TKey, TValue>
    {
    }
}
