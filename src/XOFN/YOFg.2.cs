/*
 * Keeps the geometry, parent link and visibility of one node in a tree of UI elements, and
 * converts points between its local space, host client space and screen space. Location is
 * relative to the parent: uO9r adds up locations along the parent chain, and every conversion
 * builds on that sum. gOF3 and kOFE are inverse maps between local and host client space and take
 * the host's scroll offset into account. OOFG and UOFw go on through the host's OwnerControl when
 * hosts are nested. Size, location and visibility setters do nothing when the value is unchanged;
 * otherwise they raise events and invalidate or refresh affected state.
 */
using System;

namespace XOFN
{
    public partial class YOFg : IDisposable
    {
        /// <summary>
        /// True when the host's captured control is this element; otherwise the same recursive
        /// check is passed to eVaz.mVap.AV7e together with EOjW.
        /// </summary>
        public bool YOs8()
        {
            // An element with no host can never hold capture, so the search stops here.
            if (Host == null)
            {
                return false;
            }

            if ((object)Host.CapturedControl == this)
            {
                return true;
            }

            return eVaz.mVap.AV7e<YOFg>(EOjW, new LVaf.gVah<YOFg, bool>(child => child.YOs8()));
        }

        /// <summary>
        /// Bounds in host coordinates without scroll: the current size placed at the absolute
        /// offset from uO9r.
        /// </summary>
        public global::Geometry.Rect rOs2()
        {
            var size = Size;
            return size.SizeMove(uO9r());
        }

        /// <summary>
        /// Same as rOs2, but the host's scroll offset is subtracted because it goes through gOF3
        /// with includeScroll set.
        /// </summary>
        public global::Geometry.Rect UOsz()
        {
            var size = Size;
            return size.SizeMove(gOF3(global::Quaratia.Geometry.Vector2D.Zero, true));
        }

        /// <summary>
        /// Absolute offset from the root. Example: parent at (10,5) with no parent of its own, and
        /// this at (3,4), gives (13,9).
        /// </summary>
        public global::Quaratia.Geometry.Vector2D uO9r()
        {
            if (pObt == null)
            {
                return Location;
            }

            return (Location + pObt.uO9r());
        }

        /// <summary>
        /// Local point to host client space. Example: point (1,1), offset (13,9), scroll (0,20)
        /// gives (14,-10). Without a host, or with includeScroll false, scroll is ignored.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D gOF3(global::Quaratia.Geometry.Vector2D point, bool includeScroll = true)
        {
            if (Host == null || !includeScroll)
            {
                return point + uO9r();
            }

            return point + uO9r() - Host.ScrollLocation;
        }

        /// <summary>
        /// When the host has an OwnerControl, the point is first mapped into this host's client
        /// space, then passed outward through the owner's OOFG with scroll always included. Without
        /// a host or owner this is the same as gOF3.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D OOFG(global::Quaratia.Geometry.Vector2D point, bool includeScroll = true)
        {
            System.Nullable<global::Quaratia.Geometry.Vector2D> result;
            var host = Host;
            if (host != null)
            {
                var rootSlot = host.OwnerControl;
                if (rootSlot != null)
                {
                    result = new System.Nullable<global::Quaratia.Geometry.Vector2D>(rootSlot.OOFG(gOF3(point, includeScroll), true));
                }
                else
                {
                    result = default(System.Nullable<global::Quaratia.Geometry.Vector2D>);
                }
            }
            else
            {
                result = default(System.Nullable<global::Quaratia.Geometry.Vector2D>);
            }

            if (result.HasValue)
            {
                return result.GetValueOrDefault();
            }

            return gOF3(point, includeScroll);
        }

        /// <summary>
        /// Inverse of gOF3. Example: (14,-10) with offset (13,9) and scroll (0,20) gives back
        /// (1,1).
        /// </summary>
        public global::Quaratia.Geometry.Vector2D kOFE(global::Quaratia.Geometry.Vector2D point, bool includeScroll = true)
        {
            if (Host == null || !includeScroll)
            {
                return point - uO9r();
            }

            return point - uO9r() + Host.ScrollLocation;
        }

        /// <summary>
        /// kOFE for this element is applied first, and the result is handed to the owner control's
        /// UOFw; scroll is always included at every level.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D UOFw(global::Quaratia.Geometry.Vector2D point)
        {
            System.Nullable<global::Quaratia.Geometry.Vector2D> result;
            var host = Host;
            if (host != null)
            {
                var rootSlot = host.OwnerControl;
                if (rootSlot != null)
                {
                    result = new System.Nullable<global::Quaratia.Geometry.Vector2D>(rootSlot.UOFw(kOFE(point, true)));
                }
                else
                {
                    result = default(System.Nullable<global::Quaratia.Geometry.Vector2D>);
                }
            }
            else
            {
                result = default(System.Nullable<global::Quaratia.Geometry.Vector2D>);
            }

            if (result.HasValue)
            {
                return result.GetValueOrDefault();
            }

            return kOFE(point, true);
        }

        /// <summary>
        /// Host is dereferenced without a null check, so the element must already be hosted.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D uOFt(global::Quaratia.Geometry.Vector2D point)
        {
            return Host.PointToScreen(gOF3(point, true));
        }

        /// <summary>
        /// Needs a host like uOFt; the host turns the screen point into client space, then kOFE
        /// makes it local.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D UOFd(global::Quaratia.Geometry.Vector2D point)
        {
            return kOFE(Host.PointToClient(point), true);
        }

        public YUp2.JUpJ eO9N()
        {
            return KObw;
        }

        public void rO9c(YUp2.JUpJ value)
        {
            KObw = value;
        }

        public YOFg vO9I()
        {
            return pObt;
        }

        /// <summary>
        /// Changing the parent changes the results of uO9r and Visible, which both read pObt; uLax
        /// is raised after the field is set.
        /// </summary>
        protected void LO9y(YOFg parent)
        {
            pObt = parent;
            uLax(EventArgs.Empty);
        }

        /// <summary>
        /// True if slot is an ancestor, or if slot is a YUp2.JUpJ that is the KObw of this element
        /// or of any ancestor. Passing this element itself gives false unless it is also its own
        /// KObw.
        /// </summary>
        public bool COFm(YOFg slot)
        {
            var isOwnerType = slot is YUp2.JUpJ;
            if (isOwnerType && (object)eO9N() == slot)
            {
                return true;
            }

            for (var parent = vO9I(); parent != null; parent = parent.vO9I())
            {
                if (isOwnerType && (object)parent.eO9N() == slot)
                {
                    return true;
                }

                if (parent == slot)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Local bounds, so the origin is always zero whatever Location is.
        /// </summary>
        public global::Geometry.Rect wO9U()
        {
            return new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, RObd);
        }

        public global::Geometry.Size2D Size
        {
            get { return RObd; }
            // Negative width or height is clamped to zero before the comparison. Example: old
            // 100x20 and new 80x40 invalidates (0,0)-(100,40), the union of both extents in local
            // coordinates.
            set
            {
                var oldSize = Size;
                RObd = value.Max(global::Geometry.Size2D.Zero);
                if (!(RObd != oldSize))
                {
                    return;
                }

                // When zOHg() holds, XO92(true) runs in place of OnResize, so resize handlers are
                // not called on that path.
                if (zOHg())
                {
                    XO92(true);
                }
                else
                {
                    OnResize(new m12L.X12q(oldSize, RObd));
                }

                if (Host != null && Visible)
                {
                    uOFP(new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, oldSize.Max(RObd)));
                }
            }
        }

        public global::Geometry.Size2D PO9q()
        {
            return hObm;
        }

        /// <summary>
        /// UFxZ is raised only on a real change of the requested size.
        /// </summary>
        public void BO9L(global::Geometry.Size2D value)
        {
            if (hObm != value)
            {
                hObm = value;
                UFxZ(EventArgs.Empty);
            }
        }

        public BAW8.BoundingBox WO9s()
        {
            return GObh;
        }

        /// <summary>
        /// OnResize is raised with the size before and after assigning GObh.
        /// </summary>
        public void KO99(BAW8.BoundingBox value)
        {
            if (GObh != value)
            {
                var oldSize = Size;
                GObh = value;
                OnResize(new m12L.X12q(oldSize, Size));
            }
        }

        public global::Quaratia.Geometry.Vector2D Location
        {
            get { return iObo; }
            // Equal values are ignored. After OnLocationChanged, COFh refreshes the text input
            // positions of descendants, whose absolute position moved with this element.
            set
            {
                if (iObo == value)
                {
                    return;
                }

                iObo = value;
                OnLocationChanged(EventArgs.Empty);
                COFh();
            }
        }

        /// <summary>
        /// Walks descendants depth-first through mOsB() and lets the host update each one that is
        /// an MU4H.IU49. This element itself is not updated, and nothing happens while unhosted.
        /// </summary>
        private void COFh()
        {
            if (Host != null)
            {
                foreach (var child in mOsB())
                {
                    var item = child as MU4H.IU49;
                    if (item != null)
                    {
                        Host.UpdateTextInput(item);
                    }

                    child.COFh();
                }
            }
        }

        public double X
        {
            get
            {
                var location = Location;
                return location.X;
            }
            set
            {
                // Goes through Location so the change events and the descendant refresh still run.
                Location = new global::Quaratia.Geometry.Vector2D(value, Y);
            }
        }

        public double Y
        {
            get
            {
                var location = Location;
                return location.Y;
            }
            set
            {
                Location = new global::Quaratia.Geometry.Vector2D(X, value);
            }
        }

        public double Left
        {
            get { return X; }
        }

        public double Right
        {
            get { return X + Width; }
        }

        public double Top
        {
            get { return Y; }
        }

        public double Bottom
        {
            get { return Y + Height; }
        }

        public double Width
        {
            get { return RObd.Width; }
            set
            {
                var size = Size;
                if (size.Width == value)
                {
                    return;
                }

                // Goes through Size, so clamping, resize handling and invalidation all apply.
                Size = new global::Geometry.Size2D(value, Height);
            }
        }

        public double Height
        {
            get { return RObd.Height; }
            set
            {
                var size = Size;
                if (size.Height == value)
                {
                    return;
                }

                Size = new global::Geometry.Size2D(size.Width, value);
            }
        }

        public double AO9o()
        {
            return hObm.Width;
        }

        /// <summary>
        /// Changes only the width of the requested size and keeps its height; no event is raised
        /// when it is unchanged.
        /// </summary>
        public void RO9Q(double width)
        {
            var requestedSize = PO9q();
            if (PO9q().Width == width)
            {
                return;
            }

            BO9L(new global::Geometry.Size2D(width, requestedSize.Height));
        }

        public double yO9v()
        {
            return hObm.Height;
        }

        public void EO9n(double height)
        {
            var requestedSize = PO9q();
            if (PO9q().Height == height)
            {
                return;
            }

            BO9L(new global::Geometry.Size2D(requestedSize.Width, height));
        }

        /// <summary>
        /// Bounds in parent coordinates, unlike wO9U which is local.
        /// </summary>
        public global::Geometry.Rect GO90()
        {
            return new global::Geometry.Rect(Location, Size);
        }

        /// <summary>
        /// Location is set before Size, so the two changes raise separate notifications in that
        /// order.
        /// </summary>
        public void JO9W(global::Geometry.Rect rect)
        {
            Location = rect.Location;
            Size = rect.Size;
        }

        protected virtual void mLpK(EventArgs e)
        {
        }

        public bool EO9Z()
        {
            return JObQ;
        }

        /// <summary>
        /// mLpK is raised even when the value does not change.
        /// </summary>
        public void UO9S(bool value)
        {
            JObQ = value;
            mLpK(EventArgs.Empty);
        }

        /// <summary>
        /// The handler list is created only when it is first asked for.
        /// </summary>
        public pIyO.SimpleWeakEvent eO9K()
        {
            if (uObf == null)
            {
                var handlers = new pIyO.SimpleWeakEvent();
                uObf = handlers;
                return handlers;
            }

            return uObf;
        }

        public void mOjx(EventHandler handler)
        {
            eO9K().Add(handler, true);
        }

        public void ROjr(EventHandler handler)
        {
            // With no list yet there is nothing subscribed, so removal returns early rather than
            // creating one.
            if (uObf == null)
            {
                return;
            }

            uObf.Remove(handler);
        }

        /// <summary>
        /// Subscribers are notified first; bOFW runs afterwards only when GObu is set.
        /// </summary>
        protected virtual void HLlh(EventArgs e)
        {
            if (uObf != null)
            {
                uObf.vIyi(this, e);
            }

            if (GObu)
            {
                bOFW();
            }
        }

        /// <summary>
        /// VObv holds the handlers that the Visible setter raises.
        /// </summary>
        public void wOjN(EventHandler handler)
        {
            if (VObv == null)
            {
                VObv = new pIyO.SimpleWeakEvent();
            }

            VObv.Add(handler, true);
        }

        public void hOjc(EventHandler handler)
        {
            if (VObv != null)
            {
                VObv.Remove(handler);
            }
        }

        public bool lO9a()
        {
            return oObn;
        }

        private void UO9k(bool value)
        {
            oObn = value;
        }

        /// <summary>
        /// Own flag, then the parent's dLp2 verdict. By default dLp2 returns the parent's Visible,
        /// so visibility requires every ancestor to be visible too.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (lO9a() == false)
                {
                    return false;
                }

                if (vO9I() != null)
                {
                    return vO9I().dLp2(this);
                }

                return true;
            }
            // The flag is stored and VObv is raised even when the parent hides this child; only
            // bOFo is skipped in that case.
            set
            {
                if (lO9a() == value)
                {
                    return;
                }

                UO9k(value);
                if (VObv != null)
                {
                    VObv.vIyi(this, EventArgs.Empty);
                }

                if (vO9I() != null && !vO9I().dLp2(this))
                {
                    return;
                }

                bOFo();
            }
        }

        /// <summary>
        /// Default verdict for a child is this element's own Visible; an override can hide chosen
        /// children.
        /// </summary>
        protected virtual bool dLp2(YOFg child)
        {
            return Visible;
        }
    }
}
