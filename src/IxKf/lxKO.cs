using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace IxKf
{
    /// <summary>
    /// A gesture as GetGestureInfo fills it, laid out as Win32's GESTUREINFO (build C).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct lxKO
    {
        public int Size;
        public User32.GestureFlags Flags;
        public User32.GestureId YJqf;
        public nint TargetWindow;
        /// <summary>The gesture location in screen coordinates (POINTS).</summary>
        public Points uJqe;
        public int InstanceId;
        public int SequenceId;
        /// <summary>The gesture argument; for a zoom, the distance between the two touch points.</summary>
        public long oJqS;
        public int ExtraArgsSize;

        /// <summary>A point in 16-bit coordinates, laid out as Win32's POINTS.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Points
        {
            public short zJi8;
            public short pJid;
        }
    }
}
