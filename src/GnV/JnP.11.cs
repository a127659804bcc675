using System;
using System.Collections.Generic;

namespace GnV
{
    /// <summary>
    /// The names build C's callers use for members this element has under readable names
    /// (coordinate mapping, bounds, update batches, tooltip delays, colours, focus, key, mouse-move
    /// and host-change handler lists, the owner, the popup), and the rest of the readable half of
    /// this class in AxInteractiveElement.cs (popup registration, editor offsets, editing flag).
    /// </summary>
    public partial class JnP : IDisposable
    {
        /// <summary>
        /// The point, given in the root host's coordinates, in this element's coordinates.
        /// </summary>
        public global::Geometry.Vector2D dsDU(global::Geometry.Vector2D point)
        {
            return PointFromRoot(point);
        }

        /// <summary>
        /// The point, given in this element's coordinates, in its host's coordinates.
        /// </summary>
        public global::Geometry.Vector2D ksDN(global::Geometry.Vector2D point, bool applyHostOffset = true)
        {
            return PointToHost(point, applyHostOffset);
        }

        /// <summary>
        /// The point, given in the host's coordinates, in this element's coordinates.
        /// </summary>
        public global::Geometry.Vector2D msDn(global::Geometry.Vector2D point, bool applyHostOffset = true)
        {
            return PointFromHost(point, applyHostOffset);
        }

        /// <summary>
        /// The point, given on the screen, in this element's coordinates.
        /// </summary>
        public global::Geometry.Vector2D tsD6(global::Geometry.Vector2D point)
        {
            return PointFromScreen(point);
        }

        /// <summary>
        /// The location in the host's content, the sum of the locations up the parent chain.
        /// </summary>
        public global::Geometry.Vector2D Qso1()
        {
            return AbsoluteLocation;
        }

        /// <summary>
        /// The bounds in the host's content, which scroll views bring into view.
        /// </summary>
        public gxqi.Qxqy rsog()
        {
            return AbsoluteBounds;
        }

        /// <summary>
        /// The element whose tooltip is current (shown or waiting for its delay).
        /// </summary>
        public JnP Qsos()
        {
            return GetCurrent();
        }

        /// <summary>
        /// Makes the element's tooltip the current one; null hides the current tooltip.
        /// </summary>
        public void jsom(JnP element)
        {
            SetCurrent(element);
        }

        /// <summary>
        /// The requested size that oso8 sets (negative parts when none was requested).
        /// </summary>
        public global::Quaratia.SizeD qsoo()
        {
            return MinimumSize;
        }

        /// <summary>
        /// Sets the bounds in the parent's coordinates (location first, then size).
        /// </summary>
        public void Is8h(gxqi.Qxqy bounds)
        {
            Bounds = bounds;
        }

        /// <summary>
        /// True when the ancestor is a parent of this element, further up, or its owner panel.
        /// </summary>
        public bool gsDr(JnP ancestor)
        {
            return IsDescendantOf(ancestor);
        }

        public void Fs70(int index, JnP control, bool invalidateHost = true)
        {
            InsertControl(index, control, invalidateHost);
        }

        /// <summary>
        /// Removes every child.
        /// </summary>
        public void pClk()
        {
            ClearControls();
        }

        public void js7y(IEnumerable<JnP> controls)
        {
            AddControlRange(controls);
        }

        /// <summary>
        /// Sets how long the pointer must rest on the element before its tooltip shows (0 at once,
        /// negative never by itself).
        /// </summary>
        public void hsoM(double delay)
        {
            SetInitialDelay(delay);
        }

        /// <summary>
        /// Sets how long a shown tooltip stays (0 or less until the pointer moves away).
        /// </summary>
        public void sso0(double delay)
        {
            SetAutoPopDelay(delay);
        }

        /// <summary>
        /// Shows the current tooltip again, after its text changed.
        /// </summary>
        public static void TsD7()
        {
            Reshow();
        }

        /// <summary>
        /// Starts an update batch; tsDz ends it.
        /// </summary>
        public void FsDL(bool invalidate)
        {
            BeginUpdate(invalidate);
        }

        public void tsDz()
        {
            EndUpdate();
        }

        /// <summary>
        /// True while this element or an ancestor is inside an update batch.
        /// </summary>
        public bool Rs8K()
        {
            return IsUpdating();
        }

        /// <summary>
        /// Records that a resize was held back by an update batch; the batch's end raises it.
        /// </summary>
        private void xs8g(bool value)
        {
            SetResizePending(value);
        }

        private void UsDX()
        {
            PropagateVisibleChanged();
        }

        /// <summary>
        /// The handlers told when the effective visibility changes.
        /// </summary>
        public rVz.qVm as8v()
        {
            return VisibleChangedHandlers;
        }

        /// <summary>
        /// The colour the text is drawn in, from the theme colour name FCll.
        /// </summary>
        public nxAg.NxAU ds8I()
        {
            return GetStyle();
        }

        /// <summary>
        /// The theme colour name (or colour text) of the text.
        /// </summary>
        public virtual string FCll()
        {
            return GetStyleName();
        }

        /// <summary>
        /// Sets the theme colour name of the text, for this element and every child.
        /// </summary>
        public virtual void bClt(string colorName)
        {
            SetStyleName(colorName);
        }

        /// <summary>
        /// The theme colour name (or colour text) of the background, set through tCsB.
        /// </summary>
        public virtual string rC29()
        {
            return YsFW;
        }

        /// <summary>
        /// The colour to draw the text with.
        /// </summary>
        public GxQJ.NxQk Ds8Z()
        {
            return ds8I().Cm7N();
        }

        /// <summary>
        /// The background colour to paint with.
        /// </summary>
        public GxQJ.NxQk Ts8D()
        {
            return norratra.HtN.avcn().GetColorByName(rC29()).Cm7N();
        }

        /// <summary>
        /// Paints the element and its children into the graphics.
        /// </summary>
        public void gs7J(Ix7j.jx7C graphics)
        {
            PaintTo(graphics);
        }

        /// <summary>
        /// Draws the pop-up border around the element (set for the content of a pop-up).
        /// </summary>
        public void Gs8f(bool value)
        {
            YsFJ = value;
        }

        /// <summary>
        /// The panel that shows this element as its content.
        /// </summary>
        public void XsoG(wfu.Ofq owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Adds a handler told when the element got the keyboard focus.
        /// </summary>
        public void Ls9C(EventHandler handler)
        {
            vs9m(handler);
        }

        /// <summary>
        /// Adds a handler told when the element lost the keyboard focus (DCDD).
        /// </summary>
        public void rs97(EventHandler handler)
        {
            LostFocus += handler;
        }

        public void Is9o(EventHandler handler)
        {
            LostFocus -= handler;
        }

        /// <summary>
        /// The element lost the keyboard focus; raises the lost-focus handlers.
        /// </summary>
        public virtual void DCDD(EventArgs e)
        {
            OnLostFocus(e);
        }

        /// <summary>
        /// Adds a handler told when a key goes down while the element or a child has the focus
        /// (JCQx).
        /// </summary>
        public void is9d(EventHandler<Cvq.gv7> handler)
        {
            if (YsFO == null)
            {
                YsFO = new global::Events.WeakEvent<Cvq.gv7>();
            }
            YsFO.Add(handler, true);
        }

        public void os99(EventHandler<Cvq.gv7> handler)
        {
            global::Events.WeakEvent<Cvq.gv7> handlers = YsFO;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Adds a handler told when the mouse moves over the element (QCMc).
        /// </summary>
        public void Esdk(EventHandler<QvZ.Sv4> handler)
        {
            if (ysHE == null)
            {
                ysHE = new global::Events.WeakEvent<QvZ.Sv4>();
            }
            ysHE.Add(handler, true);
        }

        public void qsd3(EventHandler<QvZ.Sv4> handler)
        {
            global::Events.WeakEvent<QvZ.Sv4> handlers = ysHE;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Adds a handler told before the element leaves its host (XC2O), while Host is still the
        /// old one.
        /// </summary>
        public void Ysdt(EventHandler handler)
        {
            if (YsHg == null)
            {
                YsHg = new rVz.qVm();
            }
            YsHg.Add(handler, true);
        }

        public void hsdw(EventHandler handler)
        {
            rVz.qVm handlers = YsHg;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Adds a handler told after the element got its new host (BC23).
        /// </summary>
        public void asdy(EventHandler handler)
        {
            if (zsHP == null)
            {
                zsHP = new rVz.qVm();
            }
            zsHP.Add(handler, true);
        }

        public void LsdM(EventHandler handler)
        {
            rVz.qVm handlers = zsHP;
            if (handlers != null)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// Shows the popup with this element as its owner; its location is taken relative to
        /// this element.
        /// </summary>
        public void is7x(nfA.afH popup)
        {
            popup.qsxc(this);
            Host.vsF2(popup);
        }

        /// <summary>
        /// Shows the context menu at the point, given in this element's coordinates, through the
        /// frame window of the host (nothing without one).
        /// </summary>
        public void Hs7a(global::Geometry.Vector2D location, yxTX.GxTp menu)
        {
            FOr.eOI frame = Host?.FsVc();
            if (frame != null)
            {
                frame.ShowContextMenu(menu, new gxqi.Qxqy(PointToScreen(location), global::Quaratia.SizeD.Zero));
            }
        }

        /// <summary>
        /// Shows the menu as a drop-down of this element: it opens at the element's bottom-left
        /// corner, as wide as the element.
        /// </summary>
        public void Es7i(yxTX.GxTp menu)
        {
            FOr.eOI frame = Host?.FsVc();
            if (frame != null)
            {
                global::Geometry.Vector2D bottomLeft = PointToScreen(new global::Geometry.Vector2D(0d, Height));
                frame.ShowContextMenu(menu, new gxqi.Qxqy(bottomLeft, new global::Quaratia.SizeD(Width, 0d)));
            }
        }

        /// <summary>
        /// Closes the popup the host has open.
        /// </summary>
        public void Ms7g()
        {
            tn0.Vnt host = Host;
            if (host != null)
            {
                host.GsFf();
            }
        }

        /// <summary>
        /// The popup text editor (zC19) is placed over the control's area grown by (EC4Y, kC4a)
        /// and moved by (FC4i, mC4e); by default it starts 3 to the left.
        /// </summary>
        protected virtual int EC4Y()
        {
            return 0;
        }

        protected virtual int kC4a()
        {
            return 0;
        }

        protected virtual int FC4i()
        {
            return -3;
        }

        protected virtual int mC4e()
        {
            return 0;
        }

        /// <summary>
        /// Whether the element takes part as a focusable control; labels, links, item rows and
        /// docked panels override it to false. Nothing in this build reads it yet.
        /// </summary>
        public virtual bool QCD6()
        {
            return true;
        }

        /// <summary>
        /// Records that the popup text editor is open over one of the children.
        /// </summary>
        private void ws8N(bool value)
        {
            nsFg = value;
        }
    }
}
