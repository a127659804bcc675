using System.Windows.Forms;

namespace Kxit
{
    /// <summary>
    /// A message that carries no data, such as WM_MOUSELEAVE (build C).
    /// </summary>
    public struct Qxiv
    {
        internal Message m;

        internal Qxiv(Message message)
        {
            m = message;
        }
    }
}
