using System;
using System.Runtime.InteropServices;

namespace QLmV
{
    /// <summary>
    /// Build A's imports from dwmapi (build C and the readable files hold the same calls as
    /// Prototyping.Native.DwmNative). The int returns are HRESULTs: 0 is success.
    /// </summary>
    public static class zLmc
    {
        /// <summary>DwmIsCompositionEnabled; the out bool is marshalled as a four-byte Win32 BOOL.</summary>
        [DllImport("dwmapi", EntryPoint = "DwmIsCompositionEnabled", ExactSpelling = true)]
        public static extern int ULm1(out bool enabled);

        /// <summary>DwmExtendFrameIntoClientArea.</summary>
        [DllImport("dwmapi", EntryPoint = "DwmExtendFrameIntoClientArea", ExactSpelling = true)]
        public static extern int YLmU(IntPtr hwnd, [In] ref wLmq.KLmM margins);

        /// <summary>
        /// DwmDefWindowProc: true when the compositor handled the message, and result then holds
        /// the value the window procedure should return.
        /// </summary>
        [DllImport("dwmapi", EntryPoint = "DwmDefWindowProc", ExactSpelling = true)]
        public static extern bool iLmO(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam, out IntPtr result);

        /// <summary>DwmGetColorizationColor.</summary>
        [DllImport("dwmapi", EntryPoint = "DwmGetColorizationColor", ExactSpelling = true)]
        public static extern int oLmA(out int colorization, out bool opaqueBlend);
    }
}
