using System.Runtime.InteropServices;

namespace txSz
{
    /// <summary>
    /// Mirrors the Win32 INPUT record passed to SendInput: the input kind, then the mouse,
    /// keyboard or hardware data that shares one place.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct dxSm
    {
        public Quaratia.Win32Wrapper.User32.InputType Type;

        public txSw.OverlaidData Data;
    }
}
