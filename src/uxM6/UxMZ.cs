using System.Windows.Forms;

namespace uxM6
{
    /// <summary>
    /// A key message (WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN, WM_SYSKEYUP) as the window framework hands it on (build C).
    /// </summary>
    public struct UxMZ
    {
        internal Message m;

        internal UxMZ(Message message)
        {
            m = message;
        }

        public Quaratia.Win32Wrapper.User32.VirtualKey Key => (Quaratia.Win32Wrapper.User32.VirtualKey) (ushort) (long) m.WParam;

        /// <summary>
        /// When the input method has taken the key (VK_PROCESSKEY, 229), the key that was
        /// actually pressed; otherwise null.
        /// </summary>
        public Quaratia.Win32Wrapper.User32.VirtualKey? nJhR => (long) m.WParam == 229
            ? (Quaratia.Win32Wrapper.User32.VirtualKey) Quaratia.Win32Wrapper.Imm32.ImmGetVirtualKey(m.HWnd)
            : null;

        public bool NJhW()
        {
            return m.Msg == 0x0100 || m.Msg == 0x0104;
        }
    }
}
