using System;

namespace L2v
{
    /// <summary>
    /// The arguments of the desktop client's window notification (build C): how the receivers handle
    /// it.
    /// </summary>
    public class n22 : EventArgs
    {
        public enum HandlingType
        {
            None,
            SkipControlledEditor,
            SkipWidgetIxTreeView,
            SkipIxStyleTreeView,
            SkipPageIxTreeView
        }

        private readonly HandlingType handling;

        public n22(HandlingType handling)
        {
            this.handling = handling;
        }

        /// <summary>
        /// True unless the notification asks to skip the controlled editor: the change came from
        /// that editor, so the editor, and the views' items that follow it, keep their state.
        /// </summary>
        public bool Jvg4()
        {
            return handling != HandlingType.SkipControlledEditor;
        }

        /// <summary>
        /// Whether the receiving view clears its state (see <see cref="Jvg4"/>).
        /// </summary>
        public bool yvgg()
        {
            return Jvg4();
        }

        /// <summary>
        /// Whether the receiving view clears its current item (see <see cref="Jvg4"/>).
        /// </summary>
        public bool Rvga()
        {
            return Jvg4();
        }

        /// <summary>
        /// Whether every view is cleared, including the one that follows the controlled editor
        /// (see <see cref="Jvg4"/>).
        /// </summary>
        public bool gvgk()
        {
            return Jvg4();
        }

        /// <summary>
        /// Whether a selection change clears the view's current item (see <see cref="Jvg4"/>).
        /// </summary>
        public bool IvgR()
        {
            return Jvg4();
        }
    }
}
