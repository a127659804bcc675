using System.Windows.Forms;

namespace SxM4
{
    /// <summary>
    /// A character message (WM_CHAR, or a dead or system character) as the window framework hands it on (build C).
    /// </summary>
    public struct ixML
    {
        internal Message m;

        internal ixML(Message message)
        {
            m = message;
        }

        public char Key => (char) (long) m.WParam;

        /// <summary>
        /// The character code that wParam carries.
        /// </summary>
        public int oJtS()
        {
            return (int) (long) m.WParam;
        }
    }
}
