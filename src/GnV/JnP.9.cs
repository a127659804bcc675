using System;

namespace GnV
{
    /// <summary>
    /// The layout request, the requested-size handler list, and the virtual hooks subclasses
    /// override (capture change, layout, child added and removed,
    /// requested size changed), after the element bases of builds A and B.
    /// </summary>
    public partial class JnP : IDisposable
    {
        private rVz.qVm requestedSizeChangedHandlers;

        /// <summary>
        /// Asks for a layout pass now. A hidden element or one inside an update batch records the
        /// request instead (UpdateLayout), and the pass runs once it is shown or the batch ends.
        /// </summary>
        public void ys7h()
        {
            if (Visible && !Ls7z() && !IsUpdating())
            {
                nsF0 = false;
            }
            UpdateLayout();
        }

        /// <summary>
        /// The layout pass itself; containers override it to place their children.
        /// </summary>
        protected virtual void iCQb()
        {
        }

        /// <summary>
        /// Adds a handler told when the requested size (MinimumWidth, MinimumHeight) changes.
        /// </summary>
        public void ps8j(EventHandler handler)
        {
            if (requestedSizeChangedHandlers == null)
            {
                requestedSizeChangedHandlers = new rVz.qVm();
            }
            requestedSizeChangedHandlers.Add(handler, true);
        }

        public void Es8L(EventHandler handler)
        {
            rVz.qVm handlers = requestedSizeChangedHandlers;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Called after the requested size changed; raises the ps8j handlers.
        /// </summary>
        protected virtual void UCGn(EventArgs e)
        {
            rVz.qVm handlers = requestedSizeChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        /// <summary>
        /// Called after the element took or released the mouse capture (SetFocused).
        /// </summary>
        protected internal virtual void VCln(EventArgs e)
        {
        }

        /// <summary>
        /// Called after a child was added to the child list.
        /// </summary>
        protected virtual void rCla(tvx.evs e)
        {
        }

        /// <summary>
        /// Called after a child was removed from the child list.
        /// </summary>
        protected virtual void MClY(tvx.evs e)
        {
        }

        /// <summary>
        /// Called after the element was attached to or detached from a parent.
        /// </summary>
        protected virtual void BCsl(EventArgs e)
        {
        }
    }
}
