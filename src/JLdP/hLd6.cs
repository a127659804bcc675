using System;
using System.Runtime.InteropServices;

namespace JLdP
{
    /// <summary>
    /// The Win32 BITMAP record (CreateBitmapIndirect); field order and types must stay as they are.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct hLd6
    {
        public int Type;
        public int Width;
        public int Height;
        /// <summary>Bytes in each scan line; a multiple of 2.</summary>
        public int WidthBytes;
        public ushort Planes;
        public ushort BitsPixel;
        public IntPtr Bits;
    }
}
