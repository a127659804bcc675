/*
 * Imports GetDpiForMonitor, which returns a monitor's horizontal and vertical DPI through out
 * parameters, and SetProcessDpiAwareness, whose HRESULT is declared here as int.
 */
using System.Runtime.InteropServices;

using Quaratia.Win32Wrapper.Core;
using Quaratia.Win32Wrapper.ShCore;

namespace NativeInterop
{
    public static class ShCoreNativeMethods {
        [DllImport("shcore", EntryPoint = "GetDpiForMonitor", ExactSpelling = true)] public static extern HResult GetDpiForMonitor([In] nint monitor, [In] MonitorDpiType dpiType, [Out] out uint dpiX, [Out] out uint dpiY);
        /// <summary>
        /// Fails once the process's DPI awareness has already been set.
        /// </summary>
        [DllImport("shcore.dll")] public static extern int SetProcessDpiAwareness([In] ProcessDpiAwareness awareness);
    }
}
