namespace tn0
{
    /// <summary>
    /// The host of windowless controls in build C: it shows diagrams and elements, maps points
    /// between its client area and the diagram, scrolls and starts drag and drop. cxLw.cxLn is
    /// the implementation. Only the members the implementation overrides, the shared state, the
    /// frame, the controls and the content size are declared so far.
    /// </summary>
    public abstract partial class Vnt
    {
        private FOr.eOI view;

        private readonly System.Collections.Generic.List<GnV.JnP> controls = new System.Collections.Generic.List<GnV.JnP>();

        private global::Quaratia.SizeD contentSize;

        private rVz.qVm contentSizeChanged;

        private bool scrollEnabled;

        private string name;

        private GnV.JnP focusedControl;

        private rVz.qVm focusedControlChanged;

        private global::Geometry.Vector2D contentOrigin;

        private global::Geometry.Vector2D scrollOrigin;

        /// <summary>Whether a search is running; shared by every host.</summary>
        public static bool Psfw;

        /// <summary>The host that last took the focus.</summary>
        public static Vnt ysf3;

        /// <summary>
        /// The layer that records invalidations instead of the host (the readable twin's
        /// ControlHost.InvalidationRecorder): while it is set, invalidations go to it and the host
        /// paints no controls itself.
        /// </summary>
        public lxqj.DiagramBase fsfM;

        public abstract global::Quaratia.SizeD SCGZ();

        public abstract global::Quaratia.SizeD rCGN();

        public abstract global::Geometry.Vector2D yCE5();

        public abstract bool WCEF();

        public abstract void CCEc(bool a);

        public abstract void dCEA(GOm.vOw a);

        public abstract Ix7j.jx7C ACE4(Quaratia.Platform.RichTextServices.LineHeightOptions a);

        public abstract void QCE2();

        public abstract Quaratia.Platform.AxDragDropEffects eCE6(I2Z.b24 a, Quaratia.Platform.AxDragDropEffects b);

        public abstract void qCEv();

        public abstract global::Geometry.Vector2D XCEg(global::Geometry.Vector2D a);

        public abstract global::Geometry.Vector2D lCEW(global::Geometry.Vector2D a);

        public abstract void HCSw(gxqi.Qxqy a);

        public abstract void SCER(lxqj.DiagramBase a);

        public abstract void HCSw(lxqj.DiagramBase a, gxqi.Qxqy? b = null);

        public abstract void ACEM(GOm.vOw a);

        public abstract void HCEr(GnV.JnP a, global::Geometry.Vector2D b, string c);

        public abstract System.IDisposable rCEY();

        public abstract void CCEQ(GOm.vOw a);

        protected abstract void VCEP();

        protected abstract bool FCEa();

        protected abstract void qCED();

        public abstract global::Geometry.Vector2D GCG9();

        public abstract void NCGf(global::Geometry.Vector2D a);

        protected abstract global::Geometry.Vector2D kCEq(global::Geometry.Vector2D a);

        protected abstract void ECE0(global::Geometry.Vector2D a, global::Geometry.Vector2D b);

        /// <summary>
        /// The frame that shows context menus and gets the command keys.
        /// </summary>
        public FOr.eOI FsVc()
        {
            return view;
        }

        /// <summary>
        /// Setting the frame also passes it down to every panel among the controls.
        /// </summary>
        public void qsVN(FOr.eOI value)
        {
            view = value;
            foreach (GnV.JnP control in Hs2M())
            {
                ApplyView(control);
            }
        }

        /// <summary>
        /// Sets the frame, as qsVN does; the popup code calls it by this name.
        /// </summary>
        public void InitWindowEvent(FOr.eOI value)
        {
            qsVN(value);
        }

        private void ApplyView(GnV.JnP control)
        {
            if (control is wfu.Ofq panel)
            {
                panel.Csiz(FsVc());
            }
            foreach (GnV.JnP child in control.rs7e())
            {
                ApplyView(child);
            }
        }

        /// <summary>
        /// Names the host after the component it shows (the platform services pass the
        /// component's name when they make a host for it).
        /// </summary>
        public void NsV5(string value)
        {
            name = value;
        }

        public void js2J(bool value)
        {
            scrollEnabled = value;
        }

        public System.Collections.Generic.IEnumerable<GnV.JnP> Hs2M()
        {
            return controls;
        }

        /// <summary>
        /// Tells the changed handlers (Cs2b) that the content of the host changed.
        /// </summary>
        public void qsFF()
        {
            changed?.Raise(this, System.EventArgs.Empty);
        }

        public void ksFn(GnV.JnP control)
        {
            control.Host = this;
            controls.Add(control);
            ApplyView(control);
            dsF5(control, false);
        }

        /// <summary>
        /// Invalidates the control's own area.
        /// </summary>
        public void dsF5(GnV.JnP control, bool immediate = false)
        {
            qsFe(control.ClientRectangle, control);
        }

        /// <summary>
        /// The bounds are in the control's coordinates and are moved into the host's before they
        /// are invalidated. A control inside an update block also keeps the invalidation pending.
        /// </summary>
        public void qsFe(gxqi.Qxqy bounds, GnV.JnP control)
        {
            if (control.IsUpdating())
            {
                control.SetInvalidatePending(true);
            }
            gxqi.Qxqy hostBounds = new gxqi.Qxqy(control.PointToHost(bounds.Location, true), bounds.Size);
            if (fsfM == null)
            {
                HCSw(hostBounds.lWMF(false));
            }
            else
            {
                HCSw(fsfM, hostBounds + GCG9());
            }
        }

        /// <summary>
        /// Opens the menu at the point of the control, moved to the screen (the frame's menu host
        /// takes a screen point), as a zero-size trigger box (the readable twin's
        /// ControlHost.ShowContextMenuAt).
        /// </summary>
        public void BsFp(GnV.JnP control, global::Geometry.Vector2D location, mxTP.VxTl menu)
        {
            FsVc().ShowContextMenu(menu, new gxqi.Qxqy(control.PointToScreen(location), global::Quaratia.SizeD.Zero));
        }

        /// <summary>
        /// Opens the menu with the control's rectangle, moved to the screen, as the trigger box (the
        /// readable twin's ControlHost.ShowContextMenu).
        /// </summary>
        public void psFX(GnV.JnP control, gxqi.Qxqy rect, mxTP.VxTl menu)
        {
            FsVc().ShowContextMenu(menu, new gxqi.Qxqy(control.PointToScreen(rect.Location), rect.Size));
        }

        /// <summary>
        /// Sets the size of the scrollable content; the scroll position is then clamped to it.
        /// </summary>
        public void Ms2R(global::Quaratia.SizeD value)
        {
            if (contentSize != value)
            {
                contentSize = value;
                // As in build A, the handlers run before the clamp and still see the old position.
                contentSizeChanged?.Raise(this, System.EventArgs.Empty);
                NCGf(ClampLocation(GCG9(), contentOrigin));
            }
        }

        /// <summary>
        /// Adds a handler raised when the content size changed (Ms2R).
        /// </summary>
        public void Vs2F(System.EventHandler handler)
        {
            if (contentSizeChanged == null)
            {
                contentSizeChanged = new rVz.qVm();
            }
            contentSizeChanged.Add(handler, true);
        }

        public void Gs2V(System.EventHandler handler)
        {
            contentSizeChanged?.Remove(handler);
        }

        public global::Quaratia.SizeD As2O()
        {
            return contentSize;
        }

        /// <summary>
        /// The control that has the keyboard focus.
        /// </summary>
        public GnV.JnP Js2G()
        {
            return focusedControl;
        }

        /// <summary>
        /// Focuses the host's window and a text input's own editor, then records the control as
        /// the focused one.
        /// </summary>
        public void Focus(GnV.JnP control)
        {
            FCEa();
            (control as GOm.vOw)?.FsOb()?.Focus();
            focusedControl = control;
            // As in build A, the handlers run on every assignment, even of the same control.
            focusedControlChanged?.Raise(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Adds a handler raised when the focused control is set (Focus) or cleared (CsVE).
        /// </summary>
        public void fs2p(System.EventHandler handler)
        {
            if (focusedControlChanged == null)
            {
                focusedControlChanged = new rVz.qVm();
            }
            focusedControlChanged.Add(handler, true);
        }

        public void Es2X(System.EventHandler handler)
        {
            focusedControlChanged?.Remove(handler);
        }

        /// <summary>
        /// Where the content starts: the scroll position is kept at or past it (with ds2a).
        /// </summary>
        public void as2m(global::Geometry.Vector2D value)
        {
            contentOrigin = value;
        }

        public global::Geometry.Vector2D ds2a()
        {
            return scrollOrigin;
        }

        public void xs2i(global::Geometry.Vector2D value)
        {
            scrollOrigin = value;
        }

        /// <summary>
        /// Keeps the scroll position between the scroll origin plus the content origin and the
        /// content size less the viewport size; where the viewport is larger than the content, the
        /// position settles at the origins.
        /// </summary>
        private global::Geometry.Vector2D ClampLocation(global::Geometry.Vector2D location)
        {
            return ClampLocation(location, scrollOrigin + contentOrigin);
        }

        /// <summary>
        /// The same clamp from the given lower bound: a change of the content size and a layout
        /// clamp from the content origin alone (build A's ClampScrollLocation), a scroll from both
        /// origins.
        /// </summary>
        private global::Geometry.Vector2D ClampLocation(global::Geometry.Vector2D location, global::Geometry.Vector2D origin)
        {
            global::Quaratia.SizeD viewport = SCGZ();
            return new global::Geometry.Vector2D(Clamp(location.X, origin.X, contentSize.Width - viewport.Width),
                Clamp(location.Y, origin.Y, contentSize.Height - viewport.Height));
        }

        private static double Clamp(double value, double min, double max)
        {
            return System.Math.Min(System.Math.Max(value, min), System.Math.Max(min, max));
        }
    }
}
