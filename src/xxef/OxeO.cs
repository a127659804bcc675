using System;
using System.Runtime.InteropServices;

namespace xxef
{
    /// <summary>
    /// The gdi32.dll calls of build C: reading a screen pixel and the device's resolution,
    /// rectangular regions and solid brushes.
    /// </summary>
    public static class OxeO
    {
        /// <summary>GetPixel: the COLORREF (red, green, blue in the low bytes) at the point.</summary>
        [DllImport("gdi32.dll", EntryPoint = "GetPixel")]
        public static extern uint zJxR(IntPtr hdc, int x, int y);

        /// <summary>GetDeviceCaps: a capability of the device context (88 is the horizontal dots per inch).</summary>
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        public static extern int KJaq(IntPtr hdc, int index);

        /// <summary>CreateRectRgn: a rectangular region; free it with AJxa.</summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateRectRgn")]
        public static extern IntPtr XJxx(int left, int top, int right, int bottom);

        /// <summary>CreateSolidBrush: a brush of the COLORREF; free it with AJxa.</summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateSolidBrush")]
        public static extern IntPtr WJxL(uint color);

        /// <summary>DeleteObject: frees a region, brush or other GDI object.</summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool AJxa(IntPtr handle);
    }
}
