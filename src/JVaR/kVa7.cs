namespace JVaR
{
    /// <summary>
    /// A callback of two arguments with no result, as build A's callers pass for property setters
    /// (object, value) and event forwarders (sender, data).
    /// </summary>
    public delegate void kVa7<in T1, in T2>(T1 arg1, T2 arg2);
}
