namespace LVaf
{
    /// <summary>
    /// A function of one argument, as build A's callers pass to the sequence helpers (eVaz.mVap)
    /// and the selectors and filters.
    /// </summary>
    public delegate TResult gVah<in T, out TResult>(T arg);
}
