using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using QvZ;
using vxqL = global::Geometry.Vector2D;
using bxT8;
using gxqi;
using nxqb;
using uSF;
using SxqS;
using PM6;
using yxTX;
using rVz;
using exQj;
using Ix7j;

namespace LSO
{
    [System.Diagnostics.DebuggerDisplay("{GetType().Name} - Order:{Order} - Visible:{Visible}")]
    public abstract class Zone
    {
        private readonly RMZ editor;
        private bool isActive;
        private int order;
        private bool visible;
        private GxTp tag;
        private MovementFreedom movementFreedom;
        private rxTa style;
        /// <summary>
        /// Handlers are called from OnChanged with this zone as the sender.
        /// </summary>
        private readonly qVm changedHandlers;
        /// <summary>
        /// Handlers are called from jCSB, when the pointer enters the zone.
        /// </summary>
        private readonly qVm activatedHandlers;
        private Qxqy dirtyRect;
        private SxqM bounds;
        protected Zone(RMZ editor)
        {
            // Zones start visible, with unscaled bounds and the default style.
            visible = true;
            changedHandlers = new qVm();
            activatedHandlers = new qVm();
            bounds = SxqM.SWTM();
            this.editor = editor;
            SetStyle(rxTa.sWCc());
        }
        protected internal RMZ Editor => editor;
        protected InteractionState GetContext() => Editor.cMjt();
        public bool IsActive() => isActive;
        protected void SetActive(bool active)
        {
            isActive = active;
        }
        protected virtual Quaratia.Platform.ScalingMode GetScalingMode() => ScalingMode.Scalable;
        public virtual bool IsEnabled() => true;
        public virtual vxqL GetCenter() => GetBounds().Center;
        internal int GetOrder() => order;
        internal void SetOrder(int value)
        {
            order = value;
        }
        /// <summary>
        /// An active zone ranks above an inactive one: 1 versus 0.
        /// </summary>
        public virtual int GetPriority()
        {
            if (!IsActive())
            {
                return 0;
            }
            return 1;
        }
        public virtual bool Visible
        {
            get { return visible; }
            set
            {
                // Handlers fire only on an actual change, so setting the same value again raises
                // nothing.
                if (visible == value)
                {
                    return;
                }
                visible = value;
                OnChanged();
            }
        }
        public virtual bool IsExclusive() => false;
        public virtual GxTp GetTag() => tag;
        public virtual void SetTag(GxTp value)
        {
            tag = value;
        }
        public virtual MovementFreedom GetMovementFreedom() => movementFreedom;
        public virtual void SetMovementFreedom(MovementFreedom value)
        {
            movementFreedom = value;
        }
        public virtual rxTa GetStyle() => style;
        public virtual void SetStyle(rxTa value)
        {
            style = value;
        }
        public void AddChangedHandler(EventHandler handler)
        {
            changedHandlers.Add(handler, true);
        }
        public void RemoveChangedHandler(EventHandler handler)
        {
            changedHandlers.Remove(handler);
        }
        public void Invalidate()
        {
            // The area accumulates across calls until TakeDirtyRect clears it.
            dirtyRect = dxQC.Em6r(dirtyRect, GetBoundingRect(), true);
        }
        /// <summary>
        /// Returns and resets the accumulated repaint area, so each area is handed out once.
        /// </summary>
        public Qxqy TakeDirtyRect()
        {
            Qxqy result = dirtyRect;
            dirtyRect = Qxqy.rWyH;
            return result;
        }
        public virtual void OnChanged()
        {
            changedHandlers.Raise(this, EventArgs.Empty);
        }
        /// <summary>
        /// Stored bounds are in diagram units. This returns them after any zoom compensation.
        /// </summary>
        public SxqM GetBounds() => ApplyScaling(bounds);
        public Qxqy GetBoundingRect() => GetBounds().BoundingRect;
        private SxqM ApplyScaling(SxqM shape)
        {
            if (G2e.a2K.pva4(GetScalingMode()))
            {
                if (Editor == null)
                {
                    return shape;
                }
                if (Editor.Diagram == null)
                {
                    return shape;
                }
                // Zoom is compared against a 1E-05 tolerance before being used as a divisor; when
                // the check is met, the shape is returned unscaled.
                double zoom = Editor.Diagram.X0tv();
                if (global::Shared.Numerics.NumberExtensions.IsOne(zoom, 1E-05))
                {
                    return shape;
                }
                // The size is changed by size * (1/zoom - 1), which cancels the zoom. For example,
                // zoom 2 gives a factor of -0.5, so a 10-unit shape becomes 5 units and still
                // draws 10 pixels wide.
                double factor = 1.0 / zoom - 1.0;
                SxqM scaled = shape.JWyX(shape.Size * factor, G2e.a2K.Bvag(GetScalingMode()));
                if (G2e.a2K.Uvai(GetScalingMode()))
                {
                    // In this mode the location is shifted by the same factor, so the position
                    // also stays fixed on screen.
                    return scaled + scaled.Location * factor;
                }
                return scaled;
            }
            return shape;
        }
        public void SetBounds(SxqM shape)
        {
            // The old area is invalidated before the bounds are replaced, so the previously
            // covered region is repainted too.
            Invalidate();
            bounds = shape;
            OnChanged();
        }
        public void SetRectangle(Qxqy rectangle)
        {
            // The rectangle is wrapped with a rotation or angle argument of 0.
            SetBounds(new SxqM(rectangle, 0.0));
        }
        public void SetGeometry(IPointQuad geometry)
        {
            if (geometry is Qxqy rectangle)
            {
                SetRectangle(rectangle);
                return;
            }
            // Any geometry that is not a rectangle must be an SxqM, otherwise the cast throws.
            SetBounds((SxqM)geometry);
        }
        public bool Contains(vxqL point) => GetBounds().Contains(point);

        public virtual void Scaled(double scaleX, double scaleY, vxqL origin)
        {
        }

        /// <summary>
        /// By default the graphics argument is ignored and the call goes to the three-argument
        /// overload.
        /// </summary>
        public virtual void Scaled(double scaleX, double scaleY, vxqL origin, jx7C graphics)
        {
            Scaled(scaleX, scaleY, origin);
        }
        public virtual void Moved(double dx, double dy)
        {
        }

        public virtual bool HandlesButton(AxMouseButtons buttons = AxMouseButtons.Left) => false;

        public virtual bool CapturesInput() => false;
        public virtual bool CapturesHover() => false;
        public virtual bool HitsHover(vxqL p) => false;

        public virtual bool CapturesClick() => false;
        public virtual bool HitsClick(vxqL p) => false;
        public virtual bool CapturesDoubleClick() => false;
        public virtual bool HitsDoubleClick(vxqL p) => false;

        public virtual bool CapturesKeys() => false;

        /// <summary>
        /// Mouse wheel turned over the zone; true when the zone took the turn.
        /// </summary>
        public virtual bool HCSq(Sv4 e) => false;

        public void AddActivatedHandler(EventHandler handler)
        {
            activatedHandlers.Add(handler, true);
        }
        public void RemoveActivatedHandler(EventHandler handler)
        {
            activatedHandlers.Remove(handler);
        }

        /// <summary>
        /// The point guides and ruler markers attach to while the zone is active; by default the
        /// centre of the zone.
        /// </summary>
        public virtual vxqL GetAnchor() => GetCenter();

        /// <summary>
        /// True when the zone acts only while the editor allows editing; such a zone ignores
        /// presses in a read-only editor.
        /// </summary>
        public virtual bool lCSo() => true;

        /// <summary>
        /// Whether a drag of this zone snaps to the grid, guides and objects.
        /// </summary>
        public virtual bool WCUw() => false;

        /// <summary>
        /// The pointer entered the zone: the activated handlers are told.
        /// </summary>
        public virtual bool jCSB()
        {
            activatedHandlers.Raise(this, EventArgs.Empty);
            return false;
        }

        /// <summary>
        /// The pointer left the zone.
        /// </summary>
        public virtual bool OCST() => false;

        /// <summary>
        /// Left button pressed on the zone at the point; true when the zone took the press.
        /// </summary>
        public virtual bool xCUT(vxqL p) => false;

        /// <summary>
        /// Right button pressed on the zone at the point; true when the zone took the press.
        /// </summary>
        public virtual bool fCUq(vxqL p) => false;

        /// <summary>
        /// The pointer moved to the point while the zone holds the press.
        /// </summary>
        public virtual bool KCUW(vxqL p) => false;

        /// <summary>
        /// Left button released over the zone.
        /// </summary>
        public virtual bool vCUg() => false;

        /// <summary>
        /// Right button released over the zone.
        /// </summary>
        public virtual bool CCUr() => false;

        /// <summary>
        /// Second press on the zone pressed last (double click); true when the zone acted on it.
        /// </summary>
        public virtual bool BCSX() => false;

        internal Qxqy GetDeviceRect(jx7C graphics)
        {
            return dxQC.wmrv(GetBounds().RCh7(), graphics);
        }

        public abstract void Render(jx7C p0);
    }
}
