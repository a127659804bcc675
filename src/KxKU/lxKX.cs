using System.Runtime.InteropServices;
using Quaratia.Win32Wrapper;

namespace KxKU
{
    /// <summary>
    /// A window's placement, laid out as Win32's WINDOWPLACEMENT (build C); lJuU is its show
    /// state (normal, minimized or maximized).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct lxKX
    {
        public uint Length;
        public uint Flags;
        public User32.ShowWindowCommands lJuU;
        public cxDy.rxDb MinPosition;
        public cxDy.rxDb MaxPosition;
        public NxDD.OxDe NormalPosition;
    }
}
