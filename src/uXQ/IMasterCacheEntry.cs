namespace uXQ
{
    /// <summary>
    /// Contract to get a tn0.Vnt cache and to clear it.
    /// </summary>
    public interface IMasterCacheEntry
    {
        tn0.Vnt GetCache();
        void Clear();
    }
}
