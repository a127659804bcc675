using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace KLBE
{
    /// <summary>The Win32 WINDOWPLACEMENT of build A, for hLHR.dLHC.wLb1 and zLby.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct YLBG
    {
        /// <summary>The size of the structure in bytes.</summary>
        public int Length;

        public uint Flags;

        /// <summary>How the window is shown: normal, minimized or maximized.</summary>
        public User32.ShowWindowCommands fLBd;

        public dLmz.oLmp MinPosition;

        public dLmz.oLmp MaxPosition;

        public gLh9.lLhs NormalPosition;
    }
}
