using System.Runtime.InteropServices;

namespace DLYd
{
    /// <summary>
    /// A monitor as GetMonitorInfo fills it, laid out as Win32's MONITORINFO (build A); iLYm is the
    /// size field the caller sets first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct wLYt
    {
        public uint iLYm;
        public gLh9.lLhs Monitor;
        public gLh9.lLhs WorkArea;
        public Quaratia.Win32Wrapper.User32.MonitorInfoFlag Flags;
    }
}
