namespace Jg4
{
    /// <summary>
    /// A test on two values, as build C's callers pass to the zgc helpers (an equality test).
    /// </summary>
    public delegate bool VgC<in T1, in T2>(T1 first, T2 second);
}
