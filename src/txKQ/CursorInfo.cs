/*
 * Sequential-layout record of a cursor's flags, handle and screen position, with a Size field
 * first.
 */
using System;
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32;

namespace txKQ
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CursorInfo
    {
        public uint Size;
        public CursorInfoFlags Flags;
        public nint Cursor;
        public cxDy.rxDb ScreenPosition;
    }
}
