using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace erB3
{
    /// <summary>The Win32 TRACKMOUSEEVENT of build B, for XrBV.erBK.oEn1.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HrBG
    {
        /// <summary>The size of the structure in bytes.</summary>
        public uint SEEl;

        public User32.TrackMouseEventFlags TEER;

        /// <summary>The window to track.</summary>
        public IntPtr yEEi;

        public uint HoverTime;
    }
}
