namespace bVak
{
    /// <summary>
    /// An action that takes one value, as build A's scopes pass to set and reset a flag. Build C's
    /// twin is ugr.Callback.
    /// </summary>
    public delegate void tVal<in T>(T value);
}
