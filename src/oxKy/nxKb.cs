using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace oxKy
{
    /// <summary>
    /// A window's placement as the window wrapper Kxic.XxiB reads and writes it whole, laid out
    /// as Win32's WINDOWPLACEMENT (build C).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct nxKb
    {
        public uint Length;
        public uint Flags;
        public User32.ShowWindowCommands ShowCommand;
        public cxDy.rxDb MinPosition;
        public cxDy.rxDb MaxPosition;
        public NxDD.OxDe NormalPosition;
    }
}
