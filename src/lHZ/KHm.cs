namespace lHZ
{
    /// <summary>
    /// A function of two arguments, as build B's callers pass for comparers, accumulators and
    /// result selectors.
    /// </summary>
    public delegate TResult KHm<in T1, in T2, out TResult>(T1 arg1, T2 arg2);
}
