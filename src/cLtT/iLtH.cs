using System;
using System.Runtime.InteropServices;

namespace cLtT
{
    /// <summary>
    /// Build A's imports from gdi32.dll: reading a screen pixel and the device's resolution, and
    /// solid brushes (build C: xxef.OxeO). The imports only run on Windows.
    /// </summary>
    public static class iLtH
    {
        /// <summary>GetPixel: the COLORREF (red, green, blue in the low bytes) at the point.</summary>
        [DllImport("gdi32.dll", EntryPoint = "GetPixel")]
        public static extern uint pLtb(IntPtr hdc, int x, int y);

        /// <summary>GetDeviceCaps: a capability of the device context (88 is the horizontal dots per inch).</summary>
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        public static extern int iLdH(IntPtr hdc, int index);

        /// <summary>CreateSolidBrush: a brush of the COLORREF; free it with QLtB.</summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateSolidBrush")]
        public static extern IntPtr VLdg(uint color);

        /// <summary>DeleteObject: frees a brush or other GDI object.</summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool QLtB(IntPtr handle);
    }
}
