using System;
using System.Runtime.InteropServices;

namespace UxKR
{
    /// <summary>
    /// A window message as the message loop reads it, laid out as Win32's MSG (build C); RJJU is
    /// the message number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct qxK6
    {
        public IntPtr Window;
        public uint RJJU;
        public IntPtr WParam;
        public IntPtr LParam;
        public uint Time;
        public cxDy.rxDb Point;
    }
}
