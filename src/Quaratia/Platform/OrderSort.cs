namespace Quaratia.Platform
{
    /// <summary>
    /// Specifies the sort order when sorting an array.
    /// </summary>
    public enum OrderSort
    {
        /// <summary>
        /// FrontToBack is 0, the default order.
        /// </summary>
        FrontToBack,
        BackToFront
    }
}
