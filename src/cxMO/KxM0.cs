using System.Windows.Forms;

namespace cxMO
{
    /// <summary>
    /// A WM_DPICHANGED message as the window framework hands it on (build C).
    /// </summary>
    public struct KxM0
    {
        internal Message m;

        internal KxM0(Message message)
        {
            m = message;
        }

        /// <summary>
        /// The new DPI, the low word of wParam (the x and y values are the same).
        /// </summary>
        public int YJ0w()
        {
            return (int) ((long) m.WParam & 0xFFFF);
        }
    }
}
