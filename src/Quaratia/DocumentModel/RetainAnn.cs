namespace Quaratia.DocumentModel
{
    /// <summary>
    /// Which annotations an edit that removes or replaces widgets keeps: none, all, those of the
    /// children only, or those of one history direction (a deletion keeps the forward one, any
    /// other change the reverse one).
    /// </summary>
    public enum RetainAnn
    {
        None,
        All,
        Children,
        Forward,
        Reverse
    }
}
