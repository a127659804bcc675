namespace Quaratia.Platform.Interop
{
    /// <summary>
    /// Win32 POINT; field order gives the native layout.
    /// </summary>
    public struct POINT
    {
        public int x;
        public int y;
    }
}
