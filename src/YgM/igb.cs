namespace YgM
{
    /// <summary>
    /// A function of one argument, as build C's callers pass to the zgc sequence helpers.
    /// </summary>
    public delegate TResult igb<in T, out TResult>(T arg);
}
