namespace NativeUI.Geometry
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Mirrors the Win32 SIZE structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeSize
    {
        public int Width;

        public int Height;
    }
}
