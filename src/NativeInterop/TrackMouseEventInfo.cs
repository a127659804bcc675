/*
 * Mirrors the Win32 TRACKMOUSEEVENT layout. Size must hold the structure's byte size before the
 * struct is passed.
 */
using System;
using static Quaratia.Win32Wrapper.User32;

namespace NativeInterop {
    public struct TrackMouseEventInfo
    {
        public uint Size;
        public TrackMouseEventFlags Flags;
        public IntPtr HwndTrack;
        public uint HoverTime;
    }
}
