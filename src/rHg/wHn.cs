namespace rHg
{
    /// <summary>
    /// A test on one argument (build B), as passed to the sequence helpers' filters.
    /// </summary>
    public delegate bool wHn<in T>(T arg);
}
