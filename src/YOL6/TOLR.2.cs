using System;
using b14t;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace YOL6
{
    public partial class TOLR
    {
        /// <summary>
        /// The element was clicked (a press and release over it, or POLP); raises the click
        /// handlers. Subclasses override it to act on the click.
        /// </summary>
        protected virtual void GL0S(c14w e)
        {
            OnDragStarted(e);
        }

        /// <summary>
        /// Adds a handler told when the element is clicked.
        /// </summary>
        public void GOLJ(EventHandler<c14w> handler)
        {
            DragStarted += handler;
        }

        /// <summary>
        /// Clicks the element from code, as a left click at the origin.
        /// </summary>
        public void POLP()
        {
            ResetPopupParentDelta();
        }
    }
}
