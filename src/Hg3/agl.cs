namespace Hg3
{
    /// <summary>
    /// An action of two arguments (build C), e.g. a setter taking an object and a value, or the
    /// callback an LRU cache calls with the key and value it removes.
    /// </summary>
    public delegate void agl<in T1, in T2>(T1 arg1, T2 arg2);
}
