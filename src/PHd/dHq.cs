namespace PHd
{
    /// <summary>
    /// An action of two arguments, as build B's callers pass for setters (target, value), event
    /// handlers (sender, args) and eviction callbacks (key, value).
    /// </summary>
    public delegate void dHq<in T1, in T2>(T1 arg1, T2 arg2);
}
