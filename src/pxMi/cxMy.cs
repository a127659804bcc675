using System.Windows.Forms;

namespace pxMi
{
    /// <summary>
    /// A mouse button press or release (WM_xBUTTONDOWN, WM_xBUTTONUP) as the window framework hands it on (build C).
    /// </summary>
    public struct cxMy
    {
        internal Message m;

        internal cxMy(Message message)
        {
            m = message;
        }

        /// <summary>
        /// The cursor position from lParam: signed low word x, signed high word y.
        /// </summary>
        public cxDy.rxDb Point => new cxDy.rxDb((short) (long) m.LParam, (short) ((long) m.LParam >> 16));

        private Quaratia.Win32Wrapper.Windows.MouseButton Button()
        {
            switch (m.Msg)
            {
            case 0x0201: case 0x0202: case 0x0203:
                return Quaratia.Win32Wrapper.Windows.MouseButton.Left;
            case 0x0204: case 0x0205: case 0x0206:
                return Quaratia.Win32Wrapper.Windows.MouseButton.Right;
            case 0x0207: case 0x0208: case 0x0209:
                return Quaratia.Win32Wrapper.Windows.MouseButton.Middle;
            case 0x020B: case 0x020C: case 0x020D:
                // For the X buttons the high word of wParam names the button: 1 or 2.
                return ((long) m.WParam >> 16 & 0xFFFF) == 2
                    ? Quaratia.Win32Wrapper.Windows.MouseButton.XButton2
                    : Quaratia.Win32Wrapper.Windows.MouseButton.XButton1;
            default:
                return Quaratia.Win32Wrapper.Windows.MouseButton.Other;
            }
        }

        public Quaratia.Win32Wrapper.Windows.MouseButton NJh8()
        {
            return Button();
        }

        /// <summary>
        /// True for a press, false for a release.
        /// </summary>
        public bool RJhH()
        {
            switch (m.Msg)
            {
            case 0x0201: case 0x0204: case 0x0207: case 0x020B:
                return true;
            default:
                return false;
            }
        }
    }
}
