using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper.ShCore;
using static Quaratia.Win32Wrapper.User32;
using Quaratia.Win32Wrapper.Core;

namespace mxea
{
    /// <summary>
    /// DPI entry points from shcore.dll, which is only present on Windows 8.1 and later.
    /// </summary>
    public static class ShcoreMethods
    {
        /// <summary>
        /// <para>Determines the dots per inch (dpi) for a display.</para>
        /// </summary>
        [DllImport("shcore", EntryPoint = "GetDpiForMonitor", ExactSpelling = true)]
        public static extern HResult GetDpiForMonitor(IntPtr hmonitor, MonitorDpiType dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// <para>Sets whether desktop applications are automatically scaled by the system</para>
        /// </summary>
        /// <param name="dpiAwareness">A Process Dpi Awareness Flag</param>
        [DllImport("Shcore", EntryPoint = "SetProcessDpiAwareness")]
        public static extern int SetProcessDpiAwareness(ProcessDpiAwareness dpiAwareness);

    }
}
