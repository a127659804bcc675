using System.Runtime.InteropServices;

namespace PLdd
{
    /// <summary>
    /// The Win32 BITMAPINFOHEADER record; Size must hold the record's size (40).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct OLdt
    {
        public uint Size;
        public int Width;
        /// <summary>Positive for a bottom-up bitmap, negative for a top-down one.</summary>
        public int Height;
        public ushort Planes;
        public ushort BitCount;
        public uint Compression;
        public uint SizeImage;
        public int XPelsPerMeter;
        public int YPelsPerMeter;
        public uint ClrUsed;
        public uint ClrImportant;
    }
}
