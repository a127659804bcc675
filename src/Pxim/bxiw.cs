using System.Windows.Forms;

namespace Pxim
{
    /// <summary>
    /// A WM_PAINT message as the window framework hands it on (build C). The default handling validates the update region.
    /// </summary>
    public struct bxiw
    {
        internal Message m;

        internal bxiw(Message message)
        {
            m = message;
        }
    }
}
