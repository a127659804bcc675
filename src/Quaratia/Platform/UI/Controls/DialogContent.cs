namespace Quaratia.Platform.UI.Controls
{
    /// <summary>
    /// The dialog content under the name the readable callers use: the build's dialog content
    /// (mEc.hEL), a control that shows one Content control inside its own dialog, with its members
    /// under readable names.
    /// </summary>
    public class DialogContent : mEc.hEL
    {
        /// <summary>The dialog that shows this content.</summary>
        public KEF.BlazorUCDialog GetHostDialog()
        {
            return D7NI();
        }

        public KEF.BlazorUCDialog GetDialog()
        {
            return D7NI();
        }

        /// <summary>The control that takes the focus when the dialog opens; the content itself unless a panel names another.</summary>
        public virtual Qw3.kwG FocusTarget
        {
            get { return Content; }
        }
    }
}
