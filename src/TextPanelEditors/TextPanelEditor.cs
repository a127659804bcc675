using PM6;
using pxsC;

namespace TextPanelEditors
{
    /// <summary>
    /// Base for editors that show and hide in-place text editing; IsActive is a plain flag that
    /// derived types may override.
    /// </summary>
    public abstract class TextPanelEditor
    {
        protected readonly RMZ diagramEditor;

        private bool isActive;

        /// <summary>
        /// Show the editor for editing text.
        /// </summary>
        public abstract void Show();

        /// <summary>
        /// Hide the editor.
        /// </summary>
        public abstract void Hide();

        public virtual bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
            }
        }
    }
}
