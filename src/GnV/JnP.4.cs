/*
 * Part of the JnP element class that covers focus, placement and visibility. Location, size,
 * minimum size, margin and the visible flag are kept in private fields, and their setters skip
 * unchanged values and then raise change notifications. Coordinates are relative to the Parent:
 * AbsoluteLocation adds up the Parent chain, PointToHost and PointFromHost apply the host offset,
 * and PointToRoot recurses through the elements returned by each host's QsVn(). Effective
 * visibility depends on both an element's own flag and its parent's IsChildVisible answer.
 */
using System;
using System.Collections.Generic;

namespace GnV
{
    public partial class JnP : IDisposable
    {
        /// <summary>
        /// Returns early when there is no Host or when csoO() already matches the request, so VCln
        /// is raised only after the host has been asked to move focus to this element (GsF6) or
        /// away from it (bsFr).
        /// </summary>
        public void SetFocused(bool value)
        {
            if (Host == null)
            {
                return;
            }
            if (csoO() == value)
            {
                return;
            }
            if (value)
            {
                Host.GsF6(this);
            }
            else
            {
                Host.bsFr();
            }
            VCln(EventArgs.Empty);
        }

        public bool ContainsFocus
        {
            get
            {
                if (Host == null)
                {
                    return false;
                }
                // Uses a reference comparison, so an overloaded equality operator cannot make some
                // other element count as focused.
                if ((object)Host.fs2T() == (object)this)
                {
                    return true;
                }
                // The predicate reads ContainsFocus of each element it is given, so the question
                // recurses down through the children in QsHh.
                return Wgh.zgc.WTqi<JnP>(QsHh, new YgM.igb<JnP, bool>(child => child.ContainsFocus));
            }
        }

        public gxqi.Qxqy AbsoluteBounds
        {
            get
            {
                global::Quaratia.SizeD size = Size;
                // The rectangle has this element's own size and is placed in absolute coordinates,
                // which ignore the host offset.
                return size.ToRect(AbsoluteLocation);
            }
        }

        public gxqi.Qxqy HostBounds
        {
            get
            {
                global::Quaratia.SizeD size = Size;
                // Converting the origin with the host offset applied places the rectangle at
                // AbsoluteLocation minus Host.GCG9() when a host exists.
                return size.ToRect(PointToHost(global::Geometry.Vector2D.Zero, true));
            }
        }

        public global::Geometry.Vector2D AbsoluteLocation
        {
            get
            {
                // Each Location is relative to its Parent. For example, Location (10,5) under a
                // root parent at (100,50) gives (110,55).
                if (Parent == null)
                {
                    return Location;
                }
                return Location + Parent.AbsoluteLocation;
            }
        }

        /// <summary>
        /// Example: point (2,3) with AbsoluteLocation (110,55) and a host offset GCG9() of (20,10)
        /// gives (2+110-20, 3+55-10) = (92,48). Without a host, or with applyHostOffset false, the
        /// result is (112,58).
        /// </summary>
        public global::Geometry.Vector2D PointToHost(global::Geometry.Vector2D point, bool applyHostOffset = true)
        {
            if (applyHostOffset && Host != null)
            {
                return point + AbsoluteLocation - Host.GCG9();
            }
            return point + AbsoluteLocation;
        }

        /// <summary>
        /// The caller's applyHostOffset applies only to this first step. Each outer host element is
        /// then converted with the offset always applied, until a host has no element or there is
        /// no host.
        /// </summary>
        public global::Geometry.Vector2D PointToRoot(global::Geometry.Vector2D point, bool applyHostOffset = true)
        {
            tn0.Vnt host = Host;
            if (host != null)
            {
                JnP hostElement = host.QsVn();
                if (hostElement != null)
                {
                    return hostElement.PointToRoot(PointToHost(point, applyHostOffset), true);
                }
            }
            return PointToHost(point, applyHostOffset);
        }

        /// <summary>
        /// Reverses PointToHost for the same host offset. For example, (92,48) - (110,55) + (20,10)
        /// gives back (2,3).
        /// </summary>
        public global::Geometry.Vector2D PointFromHost(global::Geometry.Vector2D point, bool applyHostOffset = true)
        {
            if (applyHostOffset && Host != null)
            {
                return point - AbsoluteLocation + Host.GCG9();
            }
            return point - AbsoluteLocation;
        }

        /// <summary>
        /// Always applies the host offset. The PointFromHost step for this element comes first, and
        /// its result is then handed to the host element's PointFromRoot.
        /// </summary>
        public global::Geometry.Vector2D PointFromRoot(global::Geometry.Vector2D point)
        {
            tn0.Vnt host = Host;
            if (host != null)
            {
                JnP hostElement = host.QsVn();
                if (hostElement != null)
                {
                    return hostElement.PointFromRoot(PointFromHost(point, true));
                }
            }
            return PointFromHost(point, true);
        }

        /// <summary>
        /// Host must be non-null here. The point is first taken to host coordinates and then passed
        /// to Host.lCEW.
        /// </summary>
        public global::Geometry.Vector2D PointToScreen(global::Geometry.Vector2D point)
        {
            return Host.lCEW(PointToHost(point, true));
        }

        /// <summary>
        /// Runs in the opposite order to PointToScreen: Host.XCEg is applied first, then
        /// PointFromHost.
        /// </summary>
        public global::Geometry.Vector2D PointFromScreen(global::Geometry.Vector2D point)
        {
            return PointFromHost(Host.XCEg(point), true);
        }

        public wfu.Ofq Owner
        {
            get
            {
                return csHU;
            }
            set
            {
                csHU = value;
            }
        }

        public JnP Parent
        {
            get
            {
                return ssHY;
            }
            // Only this class and its subclasses can reparent an element, and BCsl is raised on
            // every assignment, even when the parent is unchanged.
            protected set
            {
                ssHY = value;
                BCsl(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The walk starts at Parent, so an element is not its own descendant unless the ancestor
        /// is a wfu.Ofq that is its Owner. For a chain a→b→c, c.IsDescendantOf(a) is true.
        /// </summary>
        public bool IsDescendantOf(JnP ancestor)
        {
            // When the ancestor is an owner, a match with the Owner of this element or of any
            // element up the chain also counts.
            bool isOwner = ancestor is wfu.Ofq;
            if (isOwner && (object)Owner == (object)ancestor)
            {
                return true;
            }
            for (JnP current = Parent; current != null; current = current.Parent)
            {
                if (isOwner && (object)current.Owner == (object)ancestor)
                {
                    return true;
                }
                if ((object)current == (object)ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        public gxqi.Qxqy ClientRectangle
        {
            get
            {
                // Expressed in local coordinates, so the rectangle always starts at zero and
                // ignores both Location and Margin.
                return new gxqi.Qxqy(global::Geometry.Vector2D.Zero, usH6);
            }
        }

        public global::Quaratia.SizeD Size
        {
            get
            {
                return usH6;
            }
            set
            {
                global::Quaratia.SizeD oldSize = Size;
                // The stored size is combined with global::Quaratia.SizeD.Zero before the equality check, so a
                // request that ends up equal to the current size raises no resize and no repaint.
                usH6 = value.Max(global::Quaratia.SizeD.Zero);
                if (usH6 == oldSize)
                {
                    return;
                }
                // When IsUpdating() is true the resize goes through SetResizePending(true) instead of OnResize, so
                // OnResize subscribers are not called on that path.
                if (IsUpdating())
                {
                    SetResizePending(true);
                }
                else
                {
                    OnResize(new Uvp.DvW(oldSize, usH6));
                }
                // The notified rectangle spans oldSize.Max(usH6) from the origin, so it covers the
                // area of both the old and the new size.
                if (Host != null && Visible)
                {
                    Notify(new gxqi.Qxqy(global::Geometry.Vector2D.Zero, oldSize.Max(usH6)));
                }
            }
        }

        /// <summary>
        /// A change raises only UCGn. Nothing shown here applies this value to Size.
        /// </summary>
        public global::Quaratia.SizeD MinimumSize
        {
            get
            {
                return EsHr;
            }
            set
            {
                if (EsHr != value)
                {
                    EsHr = value;
                    UCGn(EventArgs.Empty);
                }
            }
        }

        public global::Quaratia.RectD Margin
        {
            get
            {
                return isHp;
            }
            set
            {
                if (isHp != value)
                {
                    // The old size is captured so that resize handlers get a change event even
                    // though the size itself does not change when only the margin does.
                    global::Quaratia.SizeD oldSize = Size;
                    isHp = value;
                    // Unlike the Size setter, this calls OnResize directly without checking
                    // IsUpdating.
                    OnResize(new Uvp.DvW(oldSize, Size));
                }
            }
        }

        public global::Geometry.Vector2D Location
        {
            get
            {
                return QsHX;
            }
            set
            {
                if (QsHX == value)
                {
                    return;
                }
                QsHX = value;
                // Subscribers to OnLocationChanged run before the descendants are repositioned
                // with the host.
                OnLocationChanged(EventArgs.Empty);
                UpdateChildPositions();
            }
        }

        /// <summary>
        /// Every descendant is visited recursively, whatever its type. Only children that are
        /// GOm.vOw are passed to Host.CCEQ, and each child checks its own Host before going
        /// further.
        /// </summary>
        private void UpdateChildPositions()
        {
            if (Host == null)
            {
                return;
            }
            foreach (JnP child in rs7e())
            {
                GOm.vOw positioned = child as GOm.vOw;
                if (positioned != null)
                {
                    Host.CCEQ(positioned);
                }
                child.UpdateChildPositions();
            }
        }

        public double X
        {
            get
            {
                return Location.X;
            }
            set
            {
                // Goes through the Location setter, so an unchanged value is skipped and a change
                // still raises the location events and repositions the children.
                Location = new global::Geometry.Vector2D(value, Y);
            }
        }

        public double Y
        {
            get
            {
                return Location.Y;
            }
            set
            {
                Location = new global::Geometry.Vector2D(X, value);
            }
        }

        public double Left
        {
            get
            {
                return X;
            }
        }

        public double Right
        {
            get
            {
                // Measured in parent coordinates. For example, X 10 and Width 30 give Right 40.
                return X + Width;
            }
        }

        public double Top
        {
            get
            {
                return Y;
            }
        }

        public double Bottom
        {
            get
            {
                return Y + Height;
            }
        }

        public double Width
        {
            get
            {
                return usH6.Width;
            }
            set
            {
                // Routes through Size, so the Max with zero, the resize path and the repaint
                // notification all apply to a single dimension too.
                if (usH6.Width != value)
                {
                    Size = new global::Quaratia.SizeD(value, Size.Height);
                }
            }
        }

        public double Height
        {
            get
            {
                return usH6.Height;
            }
            set
            {
                if (usH6.Height != value)
                {
                    Size = new global::Quaratia.SizeD(Size.Width, value);
                }
            }
        }

        public double MinimumWidth
        {
            get
            {
                return EsHr.Width;
            }
            set
            {
                if (EsHr.Width != value)
                {
                    // Goes through MinimumSize, so UCGn fires only on a real change.
                    MinimumSize = new global::Quaratia.SizeD(value, MinimumSize.Height);
                }
            }
        }

        public double MinimumHeight
        {
            get
            {
                return EsHr.Height;
            }
            set
            {
                if (EsHr.Height != value)
                {
                    MinimumSize = new global::Quaratia.SizeD(MinimumSize.Width, value);
                }
            }
        }

        public gxqi.Qxqy Bounds
        {
            get
            {
                return new gxqi.Qxqy(Location, Size);
            }
            set
            {
                // Location is set before Size, so a full bounds change raises the location
                // notifications first and the resize second.
                Location = value.Location;
                Size = value.Size;
            }
        }

        public bool Active
        {
            get
            {
                return osHA;
            }
            set
            {
                // LCRI is raised on every assignment, even when the value does not change.
                osHA = value;
                LCRI(EventArgs.Empty);
            }
        }

        public rVz.qVm VisibleChangedHandlers
        {
            get
            {
                // The handler list is created lazily on first access. The remove accessor and
                // OnVisibleChanged read the field directly, so they never create it.
                if (hsHj == null)
                {
                    hsHj = new rVz.qVm();
                }
                return hsHj;
            }
        }

        public event EventHandler VisibleChanged
        {
            add
            {
                VisibleChangedHandlers.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = hsHj;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        protected virtual void OnVisibleChanged(EventArgs e)
        {
            rVz.qVm handlers = hsHj;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
            // After the subscribers run, ys7h() is called only when nsF0 is set.
            if (nsF0)
            {
                ys7h();
            }
        }

        public event EventHandler VisibleFlagChanged
        {
            add
            {
                // Created on the first subscription, like VisibleChangedHandlers.
                if (MsHL == null)
                {
                    MsHL = new rVz.qVm();
                }
                MsHL.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = MsHL;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        public bool VisibleFlag
        {
            get
            {
                return psHz;
            }
            // Writes the raw field without raising events. Public changes go through the Visible
            // setter.
            private set
            {
                psHz = value;
            }
        }

        /// <summary>
        /// Effective visibility: false if this element's own flag is off, otherwise decided by the
        /// parent. With the default IsChildVisible this walks up the chain, so an element whose
        /// flag is on is hidden by any ancestor whose flag is off.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (!VisibleFlag)
                {
                    return false;
                }
                if (Parent == null)
                {
                    return true;
                }
                return Parent.IsChildVisible(this);
            }
            set
            {
                // VisibleFlagChanged fires for every flag change, but PropagateVisibleChanged only runs when the
                // parent would actually show this element.
                if (VisibleFlag == value)
                {
                    return;
                }
                VisibleFlag = value;
                rVz.qVm handlers = MsHL;
                if (handlers != null)
                {
                    handlers.Raise(this, EventArgs.Empty);
                }
                // A root element always propagates.
                if (Parent == null || Parent.IsChildVisible(this))
                {
                    PropagateVisibleChanged();
                }
            }
        }

        /// <summary>
        /// By default the child argument is ignored and the parent's own Visible is returned.
        /// Subclasses can override this to hide particular children.
        /// </summary>
        protected virtual bool IsChildVisible(JnP child)
        {
            return Visible;
        }
    }
}
