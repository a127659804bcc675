namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The content of a dialog under the name the readable callers use: build C's dialog content
    /// (H4h.k4c), with its members under readable names.
    /// </summary>
    public class DialogContent : H4h.k4c
    {
        /// <summary>The dialog host that shows this content.</summary>
        public h49.O4E GetHostDialog()
        {
            return qhp5();
        }

        /// <summary>The control that takes the focus when the dialog opens.</summary>
        public virtual GnV.JnP FocusControl => base.FocusTarget();

        public override GnV.JnP FocusTarget()
        {
            return FocusControl;
        }
    }
}
