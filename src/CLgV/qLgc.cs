using System.Windows.Forms;

namespace CLgV
{
    /// <summary>
    /// Build A's wrapper of the mouse event arguments that the application-wide mouse hook passes
    /// to its handlers (build C's twin: Gxyp.MouseEventWrapper). The popup windows (WqUY.RqUB) read
    /// the press position from it to tell a click outside them.
    /// </summary>
    public class qLgc
    {
        private readonly MouseEventArgs mouseEventArgs;

        public qLgc(MouseEventArgs mouseEventArgs)
        {
            this.mouseEventArgs = mouseEventArgs;
        }

        /// <summary>The wrapped arguments (build C's GetMouseEventArgs).</summary>
        public MouseEventArgs LLgI()
        {
            return mouseEventArgs;
        }
    }
}
