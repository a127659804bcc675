namespace Quaratia.Platform.Interop
{
    /// <summary>
    /// Win32 RECT; field order gives the native layout.
    /// </summary>
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
