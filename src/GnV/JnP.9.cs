using System;

namespace GnV
{
    /// <summary>
    /// The names build C's callers use for the enabled check, the margin, the requested size,
    /// the layout request and the resize, visibility and requested-size handler lists, and the
    /// virtual hooks subclasses override (capture change, layout, child added and removed,
    /// requested size changed), after the element bases of builds A and B.
    /// </summary>
    public partial class JnP : IDisposable
    {
        private rVz.qVm requestedSizeChangedHandlers;

        /// <summary>
        /// True when the element is enabled and so is every ancestor (the effective active state).
        /// </summary>
        public bool os8R()
        {
            return IsEffectivelyActive();
        }

        /// <summary>
        /// The space kept free around the element by the layout containers (left, top, right,
        /// bottom).
        /// </summary>
        public global::Quaratia.RectD pso9()
        {
            return isHp;
        }

        /// <summary>
        /// Sets the margin; a change is reported as a resize with the same size on both sides, so
        /// containers listening for resizes lay out again.
        /// </summary>
        public void XsoH(global::Quaratia.RectD margin)
        {
            if (isHp != margin)
            {
                global::Quaratia.SizeD oldSize = Size;
                isHp = margin;
                OnResize(new Uvp.DvW(oldSize, Size));
            }
        }

        /// <summary>
        /// The requested width; negative (the initial -1) when none was requested.
        /// </summary>
        public double isoX()
        {
            return EsHr.Width;
        }

        /// <summary>
        /// The requested height; negative (the initial -1) when none was requested.
        /// </summary>
        public double ssoL()
        {
            return EsHr.Height;
        }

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

        public void Ms8p(EventHandler<Uvp.DvW> handler)
        {
            if (BsHa == null)
            {
                BsHa = new global::Events.WeakEvent<Uvp.DvW>();
            }
            BsHa.Add(handler, true);
        }

        public void Vs8X(EventHandler<Uvp.DvW> handler)
        {
            global::Events.WeakEvent<Uvp.DvW> handlers = BsHa;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Adds a handler told when the element's effective visibility changes.
        /// </summary>
        public void Is93(EventHandler handler)
        {
            VisibleChangedHandlers.Add(handler, true);
        }

        public void Is91(EventHandler handler)
        {
            rVz.qVm handlers = hsHj;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Adds a handler told when the requested size (isoX, ssoL) changes.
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
        /// Called after the element took or released the mouse capture (bsoR).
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
        /// The element's own visible flag, whatever its ancestors' state.
        /// </summary>
        public bool ks8m()
        {
            return VisibleFlag;
        }

        /// <summary>
        /// Records the element that holds this one in its child list (null when detached).
        /// </summary>
        public void Qsol(JnP parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Called after the element was attached to or detached from a parent.
        /// </summary>
        protected virtual void BCsl(EventArgs e)
        {
        }
    }
}
