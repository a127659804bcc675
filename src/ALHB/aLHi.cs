using System;
using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace ALHB
{
    /// <summary>
    /// The Win32 INPUT record of build A for hLHR.dLHC.ALT1 (SendInput), holding mouse input; the
    /// mouse record is the largest member of the native union, so the layout matches it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct aLHi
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
        public static void oLHt(out aLHi input, int x, int y, User32.MouseInputFlags flags, uint mouseData, uint time)
        {
            input = new aLHi
            {
                Type = User32.InputType.INPUT_MOUSE,
                Mouse = new MouseInput { X = x, Y = y, MouseData = mouseData, Flags = flags, Time = time }
            };
        }
    }
}
