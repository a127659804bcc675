using System.Windows.Forms;

namespace ExiO
{
    /// <summary>
    /// A WM_SIZE message as the window framework hands it on (build C).
    /// </summary>
    public struct fxi0
    {
        internal Message m;

        internal fxi0(Message message)
        {
            m = message;
        }
    }
}
