namespace KxP
{
    /// <summary>
    /// Immutable pair; both fields are set only in the constructor. Build C's twin of build A's
    /// Qy7.Uyl, written under the names C's only caller (sjL.Djj's preset table: width in f0w,
    /// height in a0t) uses.
    /// </summary>
    public struct KxI<TFirst, TSecond>
    {
        public readonly TFirst f0w;
        public readonly TSecond a0t;

        public KxI(TFirst first, TSecond second)
        {
            f0w = first;
            a0t = second;
        }
    }
}
