namespace QVaW
{
    /// <summary>
    /// A function of two arguments, as build A's callers pass for result selectors, comparisons
    /// and value converters.
    /// </summary>
    public delegate TResult VVav<in T1, in T2, out TResult>(T1 arg1, T2 arg2);
}
