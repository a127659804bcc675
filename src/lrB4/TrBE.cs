using System;
using System.Runtime.InteropServices;

namespace lrB4
{
    /// <summary>The Win32 MSG of build B, as GetMessage and PeekMessage (XrBV.erBK) fill it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TrBE
    {
        public IntPtr Hwnd;

        public uint Message;

        public IntPtr WParam;

        public IntPtr LParam;

        public uint Time;

        public Wras.kraP Point;
    }
}
