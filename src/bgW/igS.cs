namespace bgW
{
    /// <summary>
    /// A function of two arguments (build C), e.g. a comparer telling whether two styles are equal.
    /// </summary>
    public delegate TResult igS<in T1, in T2, out TResult>(T1 arg1, T2 arg2);
}
