namespace NativeUI.Geometry
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Mirrors the Win32 POINT structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativePoint
    {
        public int X;

        public int Y;
    }
}
