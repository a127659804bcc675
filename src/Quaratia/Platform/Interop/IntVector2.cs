namespace Quaratia.Platform.Interop
{
    /// <summary>
    /// Two native ints side by side (WINDOWPOS's x/y and cx/cy pairs).
    /// </summary>
    public struct IntVector2
    {
        public int X;
        public int Y;
    }
}
