using System.Windows.Forms;

namespace wxMb
{
    /// <summary>
    /// A WM_MOUSEMOVE message as the window framework hands it on (build C).
    /// </summary>
    public struct gxMR
    {
        internal Message m;

        internal gxMR(Message message)
        {
            m = message;
        }

        /// <summary>
        /// The cursor position from lParam: signed low word x, signed high word y.
        /// </summary>
        public cxDy.rxDb Point => new cxDy.rxDb((short) (long) m.LParam, (short) ((long) m.LParam >> 16));

        /// <summary>
        /// The button and modifier key state that wParam carries (MK_*).
        /// </summary>
        public Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags PJh3()
        {
            return (Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags) (int) (long) m.WParam;
        }

        /// <summary>
        /// True while any mouse button is held during the move.
        /// </summary>
        public bool OJhQ()
        {
            return (PJh3() & (Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_LBUTTON
                | Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_RBUTTON
                | Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_MBUTTON
                | Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_XBUTTON1
                | Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags.MK_XBUTTON2)) != 0;
        }
    }
}
