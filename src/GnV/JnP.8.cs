using System;

namespace GnV
{
    /// <summary>
    /// The names build C's callers use for the child-list operations this element has under
    /// readable names (adding one child, adding several, swapping one child for another, counting
    /// and indexing the children, enabling, its area and bounds, the point on the screen), and
    /// adding a paint handler.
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
    }
}
