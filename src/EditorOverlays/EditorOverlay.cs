/*
 * Base for overlays tied to one GraphicsEditor, which subclasses reach through the protected
 * field; each subclass supplies its own Show and Hide.
 */
using Quaratia.Platform.Controls;
using Quaratia.Platform.Diagramming;

namespace EditorOverlays {
    public abstract class EditorOverlay {
        protected readonly GraphicsEditor editor;

        private bool isActive;
        
        protected EditorOverlay(GraphicsEditor editor) {
            this.editor = editor;
        }

        public virtual bool IsActive { get { return isActive; } set { isActive = value; } }

        public abstract void Show();
        public abstract void Hide();
    }
}
