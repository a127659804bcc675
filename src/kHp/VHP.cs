namespace kHp
{
    /// <summary>
    /// A function of one argument, as build B's callers pass to the sequence helpers.
    /// </summary>
    public delegate TResult VHP<in T, out TResult>(T arg);
}
