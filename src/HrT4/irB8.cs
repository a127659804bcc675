using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace HrT4
{
    /// <summary>The Win32 WINDOWPLACEMENT of build B, for XrBV.erBK.PEcG and UEc7.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct irB8
    {
        /// <summary>The size of the structure in bytes.</summary>
        public int Length;

        public uint Flags;

        /// <summary>How the window is shown: normal, minimized or maximized.</summary>
        public User32.ShowWindowCommands eEEj;

        public Wras.kraP MinPosition;

        public Wras.kraP MaxPosition;

        public XraB.ura0 NormalPosition;
    }
}
