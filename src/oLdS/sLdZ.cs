using System.Runtime.InteropServices;

namespace oLdS
{
    /// <summary>
    /// The Win32 BITMAPINFO record: the header and then room for a full 256-entry colour table
    /// (RGBQUAD values), so GetDIBits can fill the palette of any bit depth.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct sLdZ
    {
        public PLdd.OLdt Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public uint[] Colors;
    }
}
