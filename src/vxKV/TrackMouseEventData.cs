using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32;

namespace vxKV
{
    /// <summary>
    /// Sequential-layout struct holding a size, tracking flags, a target handle and a hover time
    /// for mouse tracking.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TrackMouseEventData
    {
        public uint Size;
        public TrackMouseEventFlags Flags;
        public nint Target;
        public uint HoverTime;
    }
}
