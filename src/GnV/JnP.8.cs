using System;

namespace GnV
{
    /// <summary>
    /// The names build C's callers use for the child-list operations this element has under
    /// readable names (adding one child, adding several, swapping one child for another, counting
    /// and indexing the children, enabling, its area and bounds, the point on the screen), and
    /// repainting, focusing and the cursor, ported from the readable half of this class in
    /// AxInteractiveElement.cs (its Invalidate, Focus and Cursor).
    /// </summary>
    public partial class JnP : IDisposable
    {
        /// <summary>
        /// Adds a child at the end of the child list (detaching it from any other parent first);
        /// invalidateHost repaints the host.
        /// </summary>
        public void Es7T(JnP control, bool invalidateHost = true)
        {
            AddControl(control, invalidateHost);
        }

        /// <summary>
        /// Adds the children in order, in one update batch.
        /// </summary>
        public void ks7M(JnP[] controls)
        {
            AddControls(controls);
        }

        /// <summary>
        /// Puts newControl in oldControl's place in the child list.
        /// </summary>
        public void is7B(JnP oldControl, JnP newControl)
        {
            ReplaceControl(oldControl, newControl);
        }

        /// <summary>
        /// The number of children.
        /// </summary>
        public int vs7s()
        {
            return GetControlCount();
        }

        /// <summary>
        /// The child at the index in the child list.
        /// </summary>
        public JnP Js7m(int index)
        {
            return GetControl(index);
        }

        /// <summary>
        /// The index of the child in the child list; -1 when it is not a child.
        /// </summary>
        public int Ns7v(JnP control)
        {
            return IndexOfControl(control);
        }

        /// <summary>
        /// Enables or disables the element (and so, in effect, its children), repainting it when
        /// the effective state changes.
        /// </summary>
        public void ts8x(bool value)
        {
            SetActive(value);
        }

        /// <summary>
        /// The element's own area, from (0, 0) to its size, in its own coordinates.
        /// </summary>
        public gxqi.Qxqy asoC()
        {
            return ClientRectangle;
        }

        /// <summary>
        /// The element's bounds in its parent's coordinates.
        /// </summary>
        public gxqi.Qxqy ms8t()
        {
            return Bounds;
        }

        /// <summary>
        /// The point, given in this element's coordinates, on the screen.
        /// </summary>
        public global::Geometry.Vector2D vsDY(global::Geometry.Vector2D point)
        {
            return PointToScreen(point);
        }

        /// <summary>
        /// The mouse cursor over this element; a cursor that was never set reads as Default. A new
        /// cursor is shown at once while the mouse is over the element (Hsoq).
        /// </summary>
        public virtual bxT8.rxTa Cursor
        {
            get { return QsF4 ?? bxT8.rxTa.Default; }
            set
            {
                if (QsF4 != value)
                {
                    QsF4 = value;
                    if (Hsoq())
                    {
                        AppRuntime.AppHost.Services.ActivateForm(QsF4);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a paint handler; the handlers run with the paint arguments (graphics and clip)
        /// each time the element paints (the list JnP.2.cs declares as the KeyPress event).
        /// </summary>
        public void esd4(EventHandler<rvy.pvb> handler)
        {
            if (LsHK == null)
            {
                LsHK = new global::Events.WeakEvent<rvy.pvb>();
            }
            LsHK.Add(handler, true);
        }

        /// <summary>
        /// Asks the host to repaint this element (update repaints at once); with recursive set,
        /// every descendant is invalidated as well, always without update.
        /// </summary>
        public void Ts74(bool recursive = false, bool update = false)
        {
            tn0.Vnt host = Host;
            if (host != null)
            {
                host.dsF5(this, update);
            }
            if (recursive)
            {
                foreach (JnP child in rs7e())
                {
                    child.Ts74(true, false);
                }
            }
        }

        /// <summary>
        /// The element that takes the keyboard focus when this one is focused.
        /// </summary>
        public virtual JnP XCQA()
        {
            return this;
        }

        protected virtual bool RedrawOnFocusChange
        {
            get { return true; }
        }

        /// <summary>
        /// Raises the GotFocus handlers.
        /// </summary>
        public virtual void OnGotFocus(EventArgs e)
        {
            rVz.qVm handlers = BsH5;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        /// <summary>
        /// Moves the host's keyboard focus to XCQA(). The element that had the focus is told
        /// it lost it only when the focus really moved (never a GOm.vOw), and the target is told
        /// it got it only when the host now holds it; both repaint unless the focus stayed where
        /// it was. Does nothing without a host.
        /// </summary>
        public void Focus()
        {
            if (Host == null)
            {
                return;
            }
            JnP previous = Host.Js2G();
            Host.Focus(XCQA());
            if (previous != null && !(previous is GOm.vOw) && Host.Js2G() != previous)
            {
                previous.DCDD(EventArgs.Empty);
                if (previous.RedrawOnFocusChange)
                {
                    previous.Ts74(false, false);
                }
            }
            if (Host.Js2G() == XCQA())
            {
                XCQA().OnGotFocus(EventArgs.Empty);
                if (RedrawOnFocusChange && previous != XCQA())
                {
                    Ts74(false, false);
                }
            }
        }
    }
}
