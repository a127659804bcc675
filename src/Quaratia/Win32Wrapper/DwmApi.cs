using System;
using System.Runtime.InteropServices;

namespace Quaratia.Win32Wrapper
{
    /// <summary>
    /// The program's wrapper over dwmapi.dll (desktop window manager).
    /// </summary>
    public static class DwmApi
    {
        /// <summary>
        /// Window attributes of DwmGetWindowAttribute / DwmSetWindowAttribute (DWMWA_*).
        /// </summary>
        public enum DwmWindowAttributeType : uint
        {
            DWMWA_NCRENDERING_POLICY = 2
        }

        /// <summary>
        /// Lets the DWM handle a message of a window with a custom frame; true when it did, with
        /// the result in plResult.
        /// </summary>
        [DllImport("dwmapi.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DwmDefWindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam, out IntPtr plResult);

        /// <summary>
        /// The colour of the DWM glass (0xAARRGGBB); returns an HRESULT, 0 on success.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmGetColorizationColor(out int pcrColorization, [MarshalAs(UnmanagedType.Bool)] out bool pfOpaqueBlend);
    }
}
