using System.Windows.Forms;

namespace JxMe
{
    /// <summary>
    /// A mouse wheel message (WM_MOUSEWHEEL or WM_MOUSEHWHEEL) as the window framework hands it on (build C). Its point is in screen coordinates.
    /// </summary>
    public struct lxMK
    {
        internal Message m;

        internal lxMK(Message message)
        {
            m = message;
        }

        /// <summary>
        /// The cursor position from lParam: signed low word x, signed high word y.
        /// </summary>
        public cxDy.rxDb Point => new cxDy.rxDb((short) (long) m.LParam, (short) ((long) m.LParam >> 16));

        /// <summary>
        /// True for the vertical wheel, false for the horizontal one.
        /// </summary>
        public bool MJMa()
        {
            return m.Msg == 0x020A;
        }

        /// <summary>
        /// The wheel delta, the signed high word of wParam; one notch is 120.
        /// </summary>
        public int TJMO()
        {
            return (short) ((long) m.WParam >> 16);
        }
    }
}
