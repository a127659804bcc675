using System;
using System.Collections.Generic;
using System.Linq;

namespace tn0
{
    /// <summary>
    /// The input half of the host: the mouse, key, drag and paint calls that the drawing control
    /// (uxLV.oxLP) forwards from its window messages, routed to the windowless controls, and the
    /// capture, hover and drag-target state they need. A host shown inside a control of another
    /// host (its hosting control) keeps capture, hover and the drag target on the outermost host,
    /// so nested hosts share one of each. Ported from the control host of build A
    /// (Quaratia.UI.Controls.ControlHost) and its readable twin (Quaratia.Platform.ControlHost).
    /// </summary>
    public abstract partial class Vnt
    {
        private GnV.JnP hostingControl;

        private GnV.JnP capturedControl;

        private GnV.JnP hoveredControl;

        private GnV.JnP dragOverControl;

        private rVz.qVm changed;

        private rVz.qVm layout;

        private global::Events.WeakEvent<QvZ.Sv4> mouseDown;

        private global::Events.WeakEvent<QvZ.Sv4> previewMouseDown;

        private global::Events.WeakEvent<QvZ.Sv4> gesture;

        private global::Events.WeakEvent<YvD.Ave> scrolled;

        private bool hoverSuspended;

        private bool hoverRefreshPending;

        private readonly List<Gnl.Unr> pressedButtons = new List<Gnl.Unr>();

        /// <summary>
        /// The control of an outer host that this host is shown in, or null for a root host.
        /// </summary>
        public GnV.JnP QsVn()
        {
            return hostingControl;
        }

        public void esVU(GnV.JnP control)
        {
            hostingControl = control;
        }

        private Vnt ParentHost
        {
            get { return hostingControl == null ? null : hostingControl.Host; }
        }

        private Vnt RootHost
        {
            get { return ParentHost == null ? this : ParentHost.RootHost; }
        }

        /// <summary>
        /// Adds a handler raised when the host lays out (ksFV, HsVB).
        /// </summary>
        public void Is2d(EventHandler handler)
        {
            if (layout == null)
            {
                layout = new rVz.qVm();
            }
            layout.Add(handler, true);
        }

        public void xs29(EventHandler handler)
        {
            layout?.Remove(handler);
        }

        /// <summary>
        /// Adds a handler raised when the host's content changed (qsFF).
        /// </summary>
        public void Cs2b(EventHandler handler)
        {
            if (changed == null)
            {
                changed = new rVz.qVm();
            }
            changed.Add(handler, true);
        }

        public void ts2D(EventHandler handler)
        {
            changed?.Remove(handler);
        }

        /// <summary>
        /// Tells the layout handlers that the host lays out; the drawing control calls it when it
        /// or a panel is resized.
        /// </summary>
        public void ksFV()
        {
            layout?.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lays the content out again after a resize: the scroll position is pulled back into the
        /// range the new viewport allows; unlike rsFz, the lower bound is the content origin alone.
        /// </summary>
        public void wsV4()
        {
            NCGf(ClampLocation(GCG9(), contentOrigin));
        }

        public event EventHandler<YvD.Ave> Scrolled
        {
            add
            {
                if (scrolled == null)
                {
                    scrolled = new global::Events.WeakEvent<YvD.Ave>();
                }
                scrolled.Add(value, true);
            }
            remove
            {
                scrolled?.Remove(value);
            }
        }

        /// <summary>
        /// The part of the content the viewport shows: the scroll position and the viewport size.
        /// </summary>
        public gxqi.Qxqy ss2q()
        {
            return new gxqi.Qxqy(GCG9(), SCGZ());
        }

        /// <summary>
        /// The scroll position is clamped to the content, rounded to whole units and snapped by
        /// kCEq; only a real change scrolls and raises Scrolled, and then hover is worked out again
        /// because the content moved under a pointer that stayed still.
        /// </summary>
        public void rsFz(global::Geometry.Vector2D location)
        {
            location = kCEq(ClampLocation(location).Round(0, MidpointRounding.AwayFromZero));
            global::Geometry.Vector2D previous = GCG9();
            if (previous == location)
            {
                return;
            }
            ECE0(location, previous);
            scrolled?.Raise(this, new YvD.Ave(previous, location));
            RefreshHover();
        }

        /// <summary>
        /// Scrolls only as far as needed to bring the bounds into view, on the axes where they
        /// stick out; the left edge is pulled in only with includeLeft. Bounds larger than the
        /// viewport swap the two limits. An empty viewport does nothing.
        /// </summary>
        public void hsFj(gxqi.Qxqy bounds, bool includeLeft = false)
        {
            gxqi.Qxqy viewport = ss2q();
            if (viewport.IsEmpty(false))
            {
                return;
            }
            if (bounds.Top < viewport.Top || bounds.Bottom > viewport.Bottom)
            {
                viewport.Y = ClampBetween(viewport.Y, bounds.Top, bounds.Bottom - viewport.Height);
            }
            if ((includeLeft && bounds.Left < viewport.Left) || bounds.Right > viewport.Right)
            {
                viewport.X = ClampBetween(viewport.X, bounds.Left, bounds.Right - viewport.Width);
            }
            rsFz(viewport.Location);
        }

        private static double ClampBetween(double value, double first, double second)
        {
            return first <= second ? Clamp(value, first, second) : Clamp(value, second, first);
        }

        /// <summary>
        /// The control's bounds are padded by 10, so it does not end flush with the viewport's
        /// edge; only the right and bottom edges are forced into view.
        /// </summary>
        public void LsFL(GnV.JnP control)
        {
            hsFj(control.HostBounds + 10d, false);
        }

        /// <summary>
        /// Removing a control that is not in the list does nothing. The focus is dropped while the
        /// control still has its host; the area is invalidated after Host has been cleared.
        /// </summary>
        public void hsFU(GnV.JnP control, bool dispose)
        {
            if (!controls.Remove(control))
            {
                return;
            }
            control.Blur();
            control.Host = null;
            dsF5(control, false);
            if (dispose)
            {
                control.Dispose();
            }
        }

        public void LsFN(bxT8.rxTa cursor, bool force = false)
        {
            AppRuntime.AppHost.Services.pCtH(cursor, force);
        }

        /// <summary>
        /// Ends a cursor set through LsFN: the hovered control's cursor, or the default one.
        /// </summary>
        public void BsFS()
        {
            AppRuntime.AppHost.Services.MCtb(HoveredControl != null ? HoveredControl.Cursor : bxT8.rxTa.Default);
        }

        /// <summary>
        /// Shows the cursor of the hovered control again after a control changed its cursor; with
        /// no hovered control nothing changes (the twins' UpdateCursor). A cursor held through LsFN stays.
        /// </summary>
        public void msFc()
        {
            if (HoveredControl == null)
            {
                return;
            }
            AppRuntime.AppHost.Services.ActivateForm(HoveredControl.Cursor);
        }

        /// <summary>
        /// Shows the popup at its location, taken relative to its owner control and moved onto the
        /// screen.
        /// </summary>
        public void vsF2(nfA.afH popup)
        {
            AppRuntime.AppHost.Services.xCti(popup, popup.gsxe().PointToScreen(popup.ysxK()), this);
        }

        /// <summary>
        /// Closes the popup this host opened.
        /// </summary>
        public void GsFf()
        {
            AppRuntime.AppHost.Services.zCte(this);
        }

        /// <summary>
        /// The owner control of the popup this host has open, or null.
        /// </summary>
        public GnV.JnP csVA()
        {
            return AppRuntime.AppHost.Services.UCtY(this);
        }

        /// <summary>
        /// When another host had the focus, its window takes the focus back after this host took
        /// it; with none, no host is left recorded. The focused control is cleared, and the
        /// focused-changed handlers run.
        /// </summary>
        public void CsVE()
        {
            if (ysf3 == this)
            {
                FCEa();
            }
            else
            {
                Vnt previous = ysf3;
                FCEa();
                if (previous == null)
                {
                    ysf3 = null;
                }
                else
                {
                    previous.FCEa();
                }
            }
            focusedControl = null;
            focusedControlChanged?.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Records the text input that took the keyboard focus (null when it lost it), without
        /// focusing the host's window.
        /// </summary>
        public void AsVQ(GOm.vOw input)
        {
            focusedControl = input;
        }

        /// <summary>
        /// Gives the focus back to the editor of a text input that was attached while it was the
        /// focused one (A's ControlHost.RefocusInput:1341).
        /// </summary>
        public void fsVG(GOm.vOw input)
        {
            if (input == focusedControl)
            {
                input.FsOb().Focus();
            }
        }

        /// <summary>
        /// Registers a button whose press is dropped on the next press or release.
        /// </summary>
        public void qsVs(Gnl.Unr button)
        {
            pressedButtons.Add(button);
        }

        /// <summary>
        /// Goes up through every parent host, so a press in a nested host also drops the presses
        /// registered on its ancestors.
        /// </summary>
        private void ResetPresses()
        {
            foreach (Gnl.Unr button in pressedButtons)
            {
                button.ResetPress();
            }
            pressedButtons.Clear();
            ParentHost?.ResetPresses();
        }

        /// <summary>
        /// Capture lives on the root host; nested hosts read and write through their parent.
        /// </summary>
        public GnV.JnP fs2T()
        {
            return ParentHost == null ? capturedControl : ParentHost.fs2T();
        }

        private void SetCapturedControl(GnV.JnP control)
        {
            if (ParentHost == null)
            {
                capturedControl = control;
                return;
            }
            ParentHost.SetCapturedControl(control);
        }

        /// <summary>
        /// The window takes the mouse even when the control already holds capture. A previous
        /// holder is told only after the new holder is stored, so it already sees the new owner.
        /// </summary>
        public void GsF6(GnV.JnP control)
        {
            VCEP();
            GnV.JnP previous = fs2T();
            if (previous == control)
            {
                return;
            }
            SetCapturedControl(control);
            if (previous != null)
            {
                previous.VCln(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The capture is cleared before the window lets the mouse go.
        /// </summary>
        public void bsFr()
        {
            SetCapturedControl(null);
            qCED();
        }

        /// <summary>
        /// Forgets the captured control without touching the window; the drawing control calls it
        /// when its window lost the capture.
        /// </summary>
        public void TsFY()
        {
            SetCapturedControl(null);
        }

        private GnV.JnP HoveredControl
        {
            get { return ParentHost == null ? hoveredControl : ParentHost.HoveredControl; }
            set
            {
                if (ParentHost == null)
                {
                    hoveredControl = value;
                    return;
                }
                ParentHost.HoveredControl = value;
            }
        }

        public bool dsVm(GnV.JnP control)
        {
            return HoveredControl == control;
        }

        private GnV.JnP DragOverControl
        {
            get { return ParentHost == null ? dragOverControl : ParentHost.DragOverControl; }
            set
            {
                if (ParentHost == null)
                {
                    dragOverControl = value;
                    return;
                }
                ParentHost.DragOverControl = value;
            }
        }

        public event EventHandler<QvZ.Sv4> MouseDown
        {
            add
            {
                if (mouseDown == null)
                {
                    mouseDown = new global::Events.WeakEvent<QvZ.Sv4>();
                }
                mouseDown.Add(value, true);
            }
            remove
            {
                mouseDown?.Remove(value);
            }
        }

        public void isVM(QvZ.Sv4 e)
        {
            mouseDown?.Raise(this, e);
        }

        public void lsVy(QvZ.Sv4 e)
        {
            previewMouseDown?.Raise(this, e);
        }

        /// <summary>
        /// Adds a handler that sees a press before the MouseDown handlers and the controls.
        /// </summary>
        public void Bs2S(EventHandler<QvZ.Sv4> handler)
        {
            if (previewMouseDown == null)
            {
                previewMouseDown = new global::Events.WeakEvent<QvZ.Sv4>();
            }
            previewMouseDown.Add(handler, true);
        }

        public void es2n(EventHandler<QvZ.Sv4> handler)
        {
            previewMouseDown?.Remove(handler);
        }

        /// <summary>
        /// Raised for each step of a zoom gesture (the event's vvPL is the gesture's scale, fvkw
        /// tells that the gesture ended).
        /// </summary>
        public event EventHandler<QvZ.Sv4> Gesture
        {
            add
            {
                if (gesture == null)
                {
                    gesture = new global::Events.WeakEvent<QvZ.Sv4>();
                }
                gesture.Add(value, true);
            }
            remove
            {
                gesture?.Remove(value);
            }
        }

        /// <summary>
        /// A press: the host-level handlers come first (MouseDown is skipped when the preview
        /// handled it), then the host takes the focus; if it cannot, the press stops here. The
        /// handled flag is then reset, so host-level handlers cannot keep the press from the
        /// controls, and hover is brought up to date before the controls get it.
        /// </summary>
        public void asVT(QvZ.Sv4 e)
        {
            ResetPresses();
            lsVy(e);
            if (!e.Mvkh())
            {
                isVM(e);
            }
            if (!FCEa())
            {
                return;
            }
            e.evkM(false);
            UpdateHoveredControl(e);
            DispatchMouseEvent(e, (control, args) => control.uC2K(args), (control, args) => control.lCMn(args));
        }

        public void UsVq(QvZ.Sv4 e)
        {
            DispatchMouseEvent(e, (control, args) => control.nCEw(args), (control, args) => control.yC2m(args));
        }

        /// <summary>
        /// The presses are dropped after the controls saw the release, so a button still clicks.
        /// </summary>
        public void hsV0(QvZ.Sv4 e)
        {
            DispatchMouseEvent(e, (control, args) => control.kCEV(args), (control, args) => control.qC2J(args));
            ResetPresses();
        }

        public void QsVJ(QvZ.Sv4 e)
        {
            UpdateHoveredControl(e);
            DispatchMouseEvent(e, (control, args) => control.SCE7(args), (control, args) => control.QCMc(args));
        }

        /// <summary>
        /// The controls get the wheel first. The host scrolls only when none handled it, scrolling
        /// is on and the content is larger than the viewport on one axis at least; the wheel
        /// amount is subtracted, so a positive amount moves towards the origin.
        /// </summary>
        public void LsVt(QvZ.Sv4 e)
        {
            DispatchMouseEvent(e, (control, args) => control.zCEX(args), (control, args) => control.pCGH(args));
            if (e.Mvkh() || !scrollEnabled)
            {
                return;
            }
            global::Quaratia.SizeD viewport = SCGZ();
            if (contentSize.Width > viewport.Width || contentSize.Height > viewport.Height)
            {
                rsFz(GCG9() - new global::Geometry.Vector2D(e.fvP6(), e.IvPU()));
                e.evkM(true);
            }
        }

        /// <summary>
        /// The pointer left the window: an undefined location hovers nothing, so every hovered
        /// control gets a leave; the tooltip is hidden.
        /// </summary>
        public void RsVu()
        {
            UpdateHoveredControl(new QvZ.Sv4(Quaratia.Platform.AxMouseButtons.None, 0L, global::Geometry.Vector2D.NaN, 0d, 0d, 0d, 0d, false));
            qCEv();
        }

        public void VsVh(QvZ.Sv4 e)
        {
            gesture?.Raise(this, e);
        }

        /// <summary>
        /// Suspends hover while set (a scroll bar is dragged); a refresh asked for meanwhile runs
        /// when the suspension ends.
        /// </summary>
        public void os2k(bool value)
        {
            if (hoverSuspended != value)
            {
                hoverSuspended = value;
                if (!hoverSuspended && hoverRefreshPending)
                {
                    RefreshHover();
                }
            }
        }

        /// <summary>
        /// Lays the host out: the layout handlers run before the scroll position is clamped; the
        /// controls call it when a child was added or their size changed.
        /// </summary>
        public void HsVB()
        {
            ksFV();
            wsV4();
        }

        /// <summary>
        /// Works hover out again at the current mouse position, but only when the pointer lies
        /// within the viewport, edges included.
        /// </summary>
        private void RefreshHover()
        {
            if (hoverSuspended)
            {
                hoverRefreshPending = true;
                return;
            }
            global::Geometry.Vector2D location = XCEg(yCE5());
            global::Quaratia.SizeD size = SCGZ();
            if (size.IsEmpty())
            {
                return;
            }
            if (location.X >= 0d && location.Y >= 0d && location.Y <= size.Height && location.X <= size.Width)
            {
                QsVJ(new QvZ.Sv4(Quaratia.Platform.AxMouseButtons.None, 0L, location.Round(0, MidpointRounding.AwayFromZero), 0d, 0d, 0d, 0d, false));
            }
        }

        /// <summary>
        /// Paints the controls into the graphics; the area is in content coordinates, and the
        /// caller has moved the graphics by the scroll position. Nothing is painted while fsfM is
        /// set.
        /// </summary>
        public void csVk(rvy.pvb e)
        {
            if (fsfM != null)
            {
                return;
            }
            fnN.xn3.OsFb(Hs2M(), e.uvkq(), e.HvkO());
        }

        /// <summary>
        /// Hit testing works in scrolled content coordinates. While a control has capture, only
        /// that control can be hit. A miss falls back to the hosting control.
        /// </summary>
        private GnV.JnP HitTest(global::Geometry.Vector2D location)
        {
            location = location + GCG9();
            GnV.JnP captured = fs2T();
            GnV.JnP found;
            if (captured == null)
            {
                found = DeepHitTest(fnN.xn3.hsFK(controls, location), location);
            }
            else
            {
                found = captured.HostBounds.Contains(location) ? captured : null;
            }
            return found ?? hostingControl;
        }

        /// <summary>
        /// The deepest control under the point below the given one; each level moves the point
        /// into its own coordinates before it looks at its children.
        /// </summary>
        private static GnV.JnP DeepHitTest(GnV.JnP control, global::Geometry.Vector2D location)
        {
            if (control == null)
            {
                return null;
            }
            location = location - control.Location;
            return DeepHitTest(control.OCGe(ref location), location) ?? control;
        }

        /// <summary>
        /// Unlike HitTest, a captured control is the target wherever the point lies.
        /// </summary>
        private GnV.JnP FindTarget(global::Geometry.Vector2D location)
        {
            return fs2T() ?? fnN.xn3.hsFK(controls, location);
        }

        /// <summary>
        /// The control, then its parents, stopping before the ancestor; from a control without a
        /// parent the walk goes on with the control that hosts its host.
        /// </summary>
        private static IEnumerable<GnV.JnP> GetPath(GnV.JnP control, GnV.JnP ancestor)
        {
            while (control != null && control != ancestor)
            {
                yield return control;
                if (control.Parent != null)
                {
                    control = control.Parent;
                }
                else
                {
                    control = control.Host == null ? null : control.Host.QsVn();
                }
            }
        }

        private static GnV.JnP FindCommonAncestor(GnV.JnP first, GnV.JnP second)
        {
            if (first == null || second == null)
            {
                return null;
            }
            List<GnV.JnP> ancestors = GetPath(first, null).ToList();
            return GetPath(second, null).FirstOrDefault(ancestors.Contains);
        }

        /// <summary>
        /// Leave events go from the old hover up to the common ancestor, then enter events from
        /// that ancestor down to the new target, so shared ancestors get neither; the enter
        /// handlers see the location moved by the content origin. The cursor and
        /// the tooltip follow the new target; hover is assigned last, so the handlers still see
        /// the previous hovered control.
        /// </summary>
        private void UpdateHoveredControl(QvZ.Sv4 e)
        {
            GnV.JnP target = e.Location.HasNaN() ? null : HitTest(e.Location);
            GnV.JnP previous = HoveredControl;
            if (target == previous)
            {
                return;
            }
            GnV.JnP common = FindCommonAncestor(previous, target);
            foreach (GnV.JnP control in GetPath(previous, common).ToList())
            {
                control.jCMY(EventArgs.Empty);
            }
            using (e.QvP2(e.Location + contentOrigin))
            {
                foreach (GnV.JnP control in GetPath(target, common).Reverse().ToList())
                {
                    control.OnMouseEnter(e);
                }
            }
            AppRuntime.AppHost.Services.ActivateForm(target != null ? target.Cursor : bxT8.rxTa.Default);
            GnV.JnP.ShowToolTip(target);
            HoveredControl = target;
        }

        /// <summary>
        /// A nested host maps the point to the root first, and the target is found on the root
        /// host, so capture held there wins even for events that come in through a nested host.
        /// </summary>
        private void DispatchMouseEvent(QvZ.Sv4 e, Action<GnV.JnP, QvZ.Sv4> preview, Action<GnV.JnP, QvZ.Sv4> handler)
        {
            global::Geometry.Vector2D location = hostingControl == null ? e.Location : hostingControl.PointToRoot(e.Location, true);
            GnV.JnP.vsHu = location;
            GnV.JnP target = RootHost.FindTarget(location);
            if (target != null)
            {
                RouteMouseEvent(location, target, e, preview, handler);
            }
        }

        /// <summary>
        /// Tunnel, then bubble: the preview runs on the outer control first, then the child under
        /// the point is routed, and the handler runs on the way back out. Once the event is
        /// handled, neither the rest of the route nor this control's handler runs. The preview and
        /// the handler see the location moved by their host's content origin; the child is found
        /// without it.
        /// </summary>
        private static void RouteMouseEvent(global::Geometry.Vector2D location, GnV.JnP control, QvZ.Sv4 e, Action<GnV.JnP, QvZ.Sv4> preview, Action<GnV.JnP, QvZ.Sv4> handler)
        {
            using (e.QvP2(control.PointFromRoot(location)))
            {
                using (e.QvP2(e.Location + (control.Host == null ? global::Geometry.Vector2D.Zero : control.Host.contentOrigin)))
                {
                    preview(control, e);
                }
                if (e.Mvkh())
                {
                    return;
                }
                global::Geometry.Vector2D childLocation = e.Location;
                GnV.JnP child = control.OCGe(ref childLocation);
                if (child != null)
                {
                    RouteMouseEvent(location, child, e, preview, handler);
                    if (e.Mvkh())
                    {
                        return;
                    }
                }
                using (e.QvP2(e.Location + (control.Host == null ? global::Geometry.Vector2D.Zero : control.Host.contentOrigin)))
                {
                    handler(control, e);
                }
            }
        }

        /// <summary>
        /// Drag-over: the target under the pointer is brought up to date (enter and leave follow
        /// the same ancestor rule as hover), then the controls get the event.
        /// </summary>
        public void AsVD(pvQ.DragDropEventArgs e)
        {
            UpdateDragOverControl(e);
            DispatchDragEvent(e, (control, args) => control.zsDF(args), (control, args) => control.VCRD(args));
        }

        /// <summary>
        /// The drag target is cleared after the drop, so the next drag starts without one.
        /// </summary>
        public void jsVC(pvQ.DragDropEventArgs e)
        {
            DispatchDragEvent(e, (control, args) => control.tsDH(args), (control, args) => control.yCRA(args));
            DragOverControl = null;
        }

        /// <summary>
        /// The drag left: the target and all its ancestors are told.
        /// </summary>
        public void rsVb()
        {
            foreach (GnV.JnP control in GetPath(DragOverControl, null).ToList())
            {
                control.mCR4(new pvQ.DragDropEventArgs());
            }
            DragOverControl = null;
        }

        /// <summary>
        /// Works in content coordinates and ignores capture.
        /// </summary>
        private void UpdateDragOverControl(pvQ.DragDropEventArgs e)
        {
            global::Geometry.Vector2D location = XCEg(e.Location) + GCG9();
            GnV.JnP target = DeepHitTest(fnN.xn3.hsFK(controls, location), location);
            GnV.JnP previous = DragOverControl;
            if (target == previous)
            {
                return;
            }
            GnV.JnP common = FindCommonAncestor(previous, target);
            foreach (GnV.JnP control in GetPath(previous, common).ToList())
            {
                control.mCR4(new pvQ.DragDropEventArgs());
            }
            foreach (GnV.JnP control in GetPath(target, common).Reverse().ToList())
            {
                control.NCRP(e);
            }
            DragOverControl = target;
        }

        /// <summary>
        /// The event's location is on the screen; the root host maps it into its client area and
        /// finds the target, so drags follow the same capture rule as the mouse.
        /// </summary>
        private void DispatchDragEvent(pvQ.DragDropEventArgs e, Action<GnV.JnP, pvQ.DragDropEventArgs> preview, Action<GnV.JnP, pvQ.DragDropEventArgs> handler)
        {
            global::Geometry.Vector2D location = RootHost.XCEg(e.Location);
            GnV.JnP target = RootHost.FindTarget(location);
            if (target != null)
            {
                RouteDragEvent(location, target, e, preview, handler);
            }
        }

        /// <summary>
        /// Unlike the mouse route, the preview cannot stop the children; only a child that marked
        /// the event (ShowIndicator, which the drag handlers set when they took the drag) keeps
        /// this control's handler from running. The preview and the handler see the location moved
        /// by the host's content origin.
        /// </summary>
        private static void RouteDragEvent(global::Geometry.Vector2D location, GnV.JnP control, pvQ.DragDropEventArgs e, Action<GnV.JnP, pvQ.DragDropEventArgs> preview, Action<GnV.JnP, pvQ.DragDropEventArgs> handler)
        {
            using (e.SetLocation(control.PointFromRoot(location)))
            {
                using (e.SetLocation(e.Location + control.Host.contentOrigin))
                {
                    preview(control, e);
                }
                global::Geometry.Vector2D childLocation = e.Location;
                GnV.JnP child = control.OCGe(ref childLocation);
                if (child != null)
                {
                    RouteDragEvent(location, child, e, preview, handler);
                    if (e.ShowIndicator)
                    {
                        return;
                    }
                }
                using (e.SetLocation(e.Location + control.Host.contentOrigin))
                {
                    handler(control, e);
                }
            }
        }

        /// <summary>
        /// Space also sets the services' space-key state, and the matching key release clears it.
        /// The key goes to the given control, else the focused one, and bubbles up its parents
        /// until handled; with neither, each top-level control is offered it until one handles
        /// it. The frame's command keys get what is left.
        /// </summary>
        public void CsV9(Cvq.gv7 e, GnV.JnP control = null)
        {
            if (e.evPk() == Quaratia.Constants.AxKeys.Space)
            {
                AppRuntime.AppHost.Services.vCtx(true);
            }
            control = control ?? Js2G();
            if (control != null)
            {
                BubbleKeyDown(control, e);
            }
            else
            {
                foreach (GnV.JnP child in Hs2M())
                {
                    BubbleKeyDown(child, e);
                    if (e.rvPx())
                    {
                        break;
                    }
                }
            }
            if (!e.rvPx())
            {
                FsVc()?.ProcessCommandKey(e);
            }
        }

        private static void BubbleKeyDown(GnV.JnP control, Cvq.gv7 e)
        {
            for (GnV.JnP target = control; target != null && !e.rvPx(); target = target.Parent)
            {
                target.OnKeyStroke(e);
            }
        }

        public void DsVo(Cvq.gv7 e)
        {
            if (e.evPk() == Quaratia.Constants.AxKeys.Space)
            {
                AppRuntime.AppHost.Services.vCtx(false);
            }
            Js2G()?.OnKeyRelease(e);
        }

        /// <summary>
        /// The preview of a key-down for the given control, else the focused one, bubbling up its
        /// parents until handled; text inputs send it when the modifiers change while they have
        /// the focus.
        /// </summary>
        public void AsVd(Cvq.gv7 e, GnV.JnP control = null)
        {
            for (GnV.JnP target = control ?? Js2G(); target != null && !e.rvPx(); target = target.Parent)
            {
                target.OnKeyMessage(e);
            }
        }

        public void msV8(UvM.vvi e, GnV.JnP control = null)
        {
            (control ?? Js2G())?.OnTextInput(e);
        }
    }
}
