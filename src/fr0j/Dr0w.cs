using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace fr0j
{
    /// <summary>
    /// The Win32 INPUT record of build B for XrBV.erBK.NEYG (SendInput), holding mouse input; the
    /// mouse record is the largest member of the native union, so the layout matches it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Dr0w
    {
        public User32.InputType Type;

        public MouseInput Mouse;

        [StructLayout(LayoutKind.Sequential)]
        public struct MouseInput
        {
            public int X;

            public int Y;

            public uint MouseData;

            public User32.MouseInputFlags Flags;

            public uint Time;

            public IntPtr ExtraInfo;
        }

        /// <summary>A mouse input at the point, with the flags, wheel data and time given.</summary>
        public static void HEq9(out Dr0w input, int x, int y, User32.MouseInputFlags flags, uint mouseData, uint time)
        {
            input = new Dr0w
            {
                Type = User32.InputType.INPUT_MOUSE,
                Mouse = new MouseInput { X = x, Y = y, MouseData = mouseData, Flags = flags, Time = time }
            };
        }
    }
}
