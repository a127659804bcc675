using System;
using P57;

namespace Ywq
{
    public partial class Gwu
    {
        /// <summary>
        /// The control was clicked (a press and release over it, or ManualDrag); raises the click
        /// handlers. Subclasses override it to act on the click.
        /// </summary>
        protected virtual void JFvA(H55 e)
        {
            OnDragStart(e);
        }

        public event EventHandler<H55> Click
        {
            add { AddDragStartEvent(value); }
            remove { RemoveDragStartEvent(value); }
        }

        /// <summary>
        /// Adds a handler told when the control is clicked.
        /// </summary>
        public void eYmH(EventHandler<H55> handler)
        {
            AddDragStartEvent(handler);
        }
    }
}
