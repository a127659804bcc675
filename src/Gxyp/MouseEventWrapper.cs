/*
 * Pairs a WinForms MouseEventArgs with a handled flag that listeners can read and set. The args
 * are fixed at construction, while the flag starts false and can change any number of times.
 */
namespace Gxyp
{
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;

    public class MouseEventWrapper
    {
        private readonly MouseEventArgs mouseEventArgs;
        private bool handled;

        public MouseEventWrapper(MouseEventArgs mouseEventArgs)
        {
            this.mouseEventArgs = mouseEventArgs;
        }

        [SpecialName]
        public MouseEventArgs GetMouseEventArgs()
        {
            return mouseEventArgs;
        }

        [SpecialName]
        public bool IsHandled()
        {
            return handled;
        }

        [SpecialName]
        public void SetHandled(bool value)
        {
            handled = value;
        }
 
    }
}
