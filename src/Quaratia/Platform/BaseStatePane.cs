using System;

namespace Quaratia.Platform
{
    /// <summary>
    /// The state behind a pane shown in a dialog (PromptTextDialog's PromptTextField): the size the
    /// pane asks for, whether its background is drawn, and the Focus event the dialog listens to
    /// so that it can pass the focus on to its own field.
    /// </summary>
    public class BaseStatePane
    {
        private global::Geometry.Size2D defaultSize;

        private bool backgroundVisible = true;

        /// <summary>Raised when the pane gets the focus.</summary>
        public event EventHandler Focus;

        public global::Geometry.Size2D DefaultSize
        {
            get { return defaultSize; }
            set { defaultSize = value; }
        }

        public bool BackgroundVisible
        {
            get { return backgroundVisible; }
            set { backgroundVisible = value; }
        }
    }
}
