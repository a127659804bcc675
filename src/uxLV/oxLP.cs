/*
 * Hosts a child Win32 window that draws a tree of artboard layers and nested child views through a
 * composition swap chain and a Direct2D surface, and routes input to the hosts attached to those
 * views. Create builds the window, attaches it to its parent, makes the swap chain and surface
 * with iBue, and registers the control as the drag-and-drop target of its own handle. Painting
 * goes from OnPaint, Update or Scroll into Render, which runs RenderFrame and recovers from
 * failures. A frame clears the background, draws the content layer, the artboards and the child
 * views' layers, then presents the swap chain. Mouse, gesture, key and drag messages are
 * hit-tested down the view tree or sent to a captured child, then passed to that view's host in
 * coordinates local to the view. Focus, capture, hover, the pressed child and the drag state live
 * in fields shared by these handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Quaratia.Win32Wrapper.User32;
using SharpDX.Direct2D1;

namespace uxLV
{
    /// <summary>
    /// The control is the root of its own view tree: Root returns itself and GetParent returns
    /// null. The wxey.dxeb members near the end are the drag handlers registered with
    /// RegisterDragDrop in Create.
    /// </summary>
    public class oxLP : CxiR.Nxi6, wxey.dxeb, rxLf.IPanelRenderer, LxL0.kxLt, IDisposable
    {
        /// <summary>
        /// Compared with Exception.HResult in Render. A match makes Render rebuild the swap chain
        /// and surface instead of counting the failure toward its limit of ten.
        /// </summary>
        private const int RecreateTargetHResult = unchecked((int)0x8899000C);
        /// <summary>
        /// Window message ids and the removal flag passed to oxKq.CxK7.xJJa in uCdk. After the
        /// focused host handles a key-down, they take pending character messages off this window's
        /// queue.
        /// </summary>
        private const uint WM_CHAR = 258;
        private const uint WM_SYSCHAR = 262;
        private const uint WM_IME_STARTCOMPOSITION = 269;
        private const uint WM_IME_CHAR = 646;
        private const uint PM_REMOVE = 1;

        /// <summary>
        /// Parent window, assigned in Create. GetDpi prefers its Dpi over asking the handle.
        /// </summary>
        private sxLR.dxL6 _Window;
        /// <summary>
        /// Offscreen bitmap cache handed out and grown by FBuU. It is disposed and cleared when the
        /// render target is recreated and in Dispose.
        /// </summary>
        private Bitmap1 _bitmap;
        /// <summary>
        /// When set, ExcludeScrollBars subtracts ScrollBarSize from the width, and with the next
        /// flag from the height.
        /// </summary>
        private bool _reserveScrollBarWidth;
        private bool _reserveScrollBarHeight;
        private nxAg.NxAU _backgroundColor;
        /// <summary>
        /// Top-level artboards. RenderFrame draws them at the origin in list order, after the
        /// content layer.
        /// </summary>
        private List<Px4a.Qx4u> _artboards;
        /// <summary>
        /// Direct child views. Each gets its parent through CBk1 when added and null when removed
        /// or detached.
        /// </summary>
        private List<ox4y.jx4b> _children;
        /// <summary>
        /// Built once in the static constructor and used by Create for every instance.
        /// </summary>
        private static readonly FxSb.KxSR WindowClass;
        private bool _supportTransparency;
        /// <summary>
        /// The swap chain and the surface are created together in iBue, and the surface is
        /// initialised from this device. They are disposed and rebuilt as a pair, with the surface
        /// first.
        /// </summary>
        private Rendering.Composition.CompositionSwapChain _device;
        private Quaratia.Platform.D2D.D2DRenderSurface _surface;
        private global::Events.WeakEvent<EventArgs> _changedHandlers;
        private global::Events.WeakEvent<Cvq.gv7> _keyHandlers;
        private static Random rand;
        private cxLw.cxLn _host;
        /// <summary>
        /// Count of consecutive render failures other than RecreateTargetHResult. It is reset after
        /// every successful frame; the tenth failure in a row ends the application.
        /// </summary>
        private int _repaintFailed;
        /// <summary>
        /// Accumulated offset returned by GetOffset. _ScrollDelta sums the Scroll deltas since the
        /// last presented frame and is zeroed after Present.
        /// </summary>
        private global::Geometry.Vector2D _ScrollOffset;
        private global::Geometry.Vector2D _ScrollDelta;
        /// <summary>
        /// Blocks re-entry into OnPaint. BeginPaint sets it and EndPaint clears it when the
        /// returned disposable is disposed.
        /// </summary>
        private bool _painting;
        private static int _screenshotCounter;
        /// <summary>
        /// True while the child under the pointer has accepted the current press through LBkT.
        /// Moves then also go to that child, and the release goes to ReleasePressedChild instead of
        /// the hosts.
        /// </summary>
        private bool _mouseDownHandledByChild;
        private ox4y.jx4b _mouseDownChild;
        /// <summary>
        /// Set on press, on double-button dispatch and on moves where a.OJhQ() is true. Cleared on
        /// release.
        /// </summary>
        private QvZ.Sv4 _lastMouseArgs;
        /// <summary>
        /// Set after leave tracking is requested in QCMc and cleared in jCMY, so each entry into
        /// the window requests tracking once.
        /// </summary>
        private bool _trackingMouseLeave;
        private rxLf.IPanelRenderer _hoverView;
        /// <summary>
        /// Zoom gesture state. The origin is fixed by the first zoom message of a sequence, and a
        /// timestamp of zero means no earlier zoom message since GID_BEGIN.
        /// </summary>
        private bool _zoomGestureStarted;
        private global::Geometry.Vector2D _zoomGestureOrigin;
        private long _lastGestureTimestamp;
        private I2Z.b24 _dragData;
        private rxLf.IPanelRenderer _dragOverView;
        /// <summary>
        /// While set, mouse and gesture dispatch skip hit-testing and go straight to this child's
        /// host.
        /// </summary>
        private ox4y.jx4b _capturedChild;
        private LxL0.kxLt _focused;
        /// <summary>
        /// Created lazily by eCHJ. RenderFrame, ResizeBuffers, Reset and Dispose all skip it while
        /// it is null.
        /// </summary>
        private hx4G.Vx48 _contentLayer;

        public oxLP Root => this;

        public rxLf.IPanelRenderer GetParent()
        {
            return null;
        }

        /// <summary>
        /// The assigned value must not be null, because the setter subscribes to its Deactivate
        /// event. Each assignment adds one more subscription.
        /// </summary>
        public sxLR.dxL6 Window
        {
            get => _Window;
            set
            {
                _Window = value;
                _Window.Deactivate += OnWindowDeactivate;
            }
        }

        /// <summary>
        /// RenderFrame clears to this colour before drawing any layer. It starts as the theme's
        /// PrimaryBackgroundColor set in the constructor.
        /// </summary>
        public nxAg.NxAU GetContent()
        {
            return _backgroundColor;
        }

        public void SetContent(nxAg.NxAU color)
        {
            _backgroundColor = color;
        }

        /// <summary>
        /// Returns the live artboard list, so callers see later AddElement and RemoveElement calls.
        /// </summary>
        public IEnumerable<hx4G.Vx48> GetElements()
        {
            return _artboards;
        }

        /// <summary>
        /// The layer this control's own host draws its content into. It is made when first asked
        /// for and drawn under the artboards.
        /// </summary>
        public hx4G.Vx48 eCHJ()
        {
            if (_contentLayer == null)
            {
                _contentLayer = new ContentLayer(this);
            }

            return _contentLayer;
        }

        public Rendering.Composition.CompositionSwapChain iBqx()
        {
            return _device;
        }

        public Quaratia.Platform.D2D.D2DRenderSurface GetContext()
        {
            return _surface;
        }

        /// <summary>
        /// Handlers for the change event are kept in _changedHandlers. Key handlers are added and
        /// removed the same way below and are raised by RaiseKeyEvent.
        /// </summary>
        public void DBqc(EventHandler handler)
        {
            _changedHandlers.Add(handler, true);
        }

        public void jBqN(EventHandler handler)
        {
            _changedHandlers.Remove(handler);
        }

        public void UBqn(EventHandler<Cvq.gv7> handler)
        {
            _keyHandlers.Add(handler, true);
        }

        public void IBqU(EventHandler<Cvq.gv7> handler)
        {
            _keyHandlers.Remove(handler);
        }

        /// <summary>
        /// Called from uCdk only after the focused host's CsV9 has seen a key and args.rvPx() is
        /// still false.
        /// </summary>
        private void RaiseKeyEvent(Cvq.gv7 args)
        {
            _keyHandlers.Raise(this, args);
        }

        /// <summary>
        /// Read from the application options on every access, so a changed option takes effect
        /// without rebuilding the control.
        /// </summary>
        private static double ScrollBarSize => AppRuntime.AppHost.Options.kCnR();

        /// <summary>
        /// The parent must be both a System.Windows.Forms.Control and a sxLR.dxL6, because it is
        /// cast to each; otherwise the casts throw InvalidCastException.
        /// </summary>
        public static oxLP Create(object parent, bool supportTransparency, gxqi.Qxqy? rect = null)
        {
            var control = WindowClass.pJvD<oxLP>(
                () => new oxLP(),
                null,
                WindowStyles.WS_CHILD | WindowStyles.WS_VISIBLE,
                WindowExStyles.WS_EX_NOREDIRECTIONBITMAP,
                null,
                null,
                null,
                null,
                ((System.Windows.Forms.Control) parent).Handle,
                null,
                null,
                new xxiZ.yxi4());
            // The optional rect is applied before the size is read below, so the swap chain and
            // surface are created at the requested size.
            if (rect.HasValue)
                control.XBL6(txLv.FxL2.BBRP(rect.Value));
            control.Window = (sxLR.dxL6) parent;
            var size = control.EBLz().Size;
            control.iBue(size, supportTransparency);
            // Registers the control as the drop target of its own handle, which Dispose later
            // revokes. Any nonzero result throws, after the swap chain and surface already exist.
            if ((int) xxeK.Ole32Methods.RegisterDragDrop(control.VBzK(), control) != 0)
            {
                throw new Exception(wxDc.FxDB.bJku(561356));
            }

            return control;
        }

        /// <summary>
        /// The swap chain is created first because the surface is initialised from _device. Render
        /// also calls this method to rebuild both at the OBqK size after RecreateTargetHResult.
        /// </summary>
        public void iBue(QxD5.Size2 size, bool supportTransparency)
        {
            _supportTransparency = supportTransparency;
            _device = new Rendering.Composition.CompositionSwapChain();
            _device.Initialize(VBzK(), size, supportTransparency);
            _surface = new Quaratia.Platform.D2D.D2DRenderSurface();
            _surface.Initialize(VBzK(), _device, size);
        }

        /// <summary>
        /// When the parent window is deactivated, DCHN releases any captured child.
        /// </summary>
        private void OnWindowDeactivate(object sender, EventArgs e)
        {
            DCHN();
        }

        protected override void Dispose(bool disposing)
        {
            // Order matters here. The bitmap and content layer go first, then the surface before
            // the device it was built on. The drop registration is revoked and the children
            // unparented before the base disposal.
            _bitmap?.Dispose();
            _bitmap = null;
            _contentLayer?.sBiF();

            _surface.Dispose();
            _surface = null;

            _device.Dispose();
            _device = null;

            xxeK.Ole32Methods.RevokeDragDrop(VBzK());
            DetachChildren();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Subtracts ScrollBarSize from each dimension whose reserve flag is set. Example: 800 by
        /// 600 with only _reserveScrollBarHeight set and a bar size of 17 gives 800 by 583.
        /// </summary>
        private global::Quaratia.SizeD ExcludeScrollBars(global::Quaratia.SizeD size)
        {
            if (_reserveScrollBarWidth)
            {
                size.Width = size.Width - ScrollBarSize;
            }

            if (_reserveScrollBarHeight)
            {
                size.Height = size.Height - ScrollBarSize;
            }

            return size;
        }

        /// <summary>
        /// Reading goes through gBzh. Writing shows or hides this window handle with SW_SHOW or
        /// SW_HIDE.
        /// </summary>
        public bool Visible
        {
            get => gBzh();
            set => oxKq.CxK7.FJBl(VBzK(), value ? ShowWindowCommands.SW_SHOW : ShowWindowCommands.SW_HIDE);
        }

        /// <summary>
        /// Returns a new context over the surface's device context with null rects and null bounds.
        /// The context RenderFrame builds uses the frame's rects and Rect instead.
        /// </summary>
        public Ix7j.jx7C MeasureText(Quaratia.Platform.RichTextServices.LineHeightOptions options)
        {
            return new mxL9.QxLE(_surface.GetDeviceContext(), options, null, null, false, false);
        }

        /// <summary>
        /// Builds a colour from the given alpha and three random bytes from the shared Random for
        /// the other components. Calling it without an argument uses alpha 60.
        /// </summary>
        public static nxAg.NxAU eBuS(byte alpha = 60)
        {
            var buffer = new byte[3];
            rand.NextBytes(buffer);
            return nxAg.NxAU.zm78(alpha, buffer[0], buffer[1], buffer[2]);
        }

        public yxAb.GxAR kBq3()
        {
            return new bxAi.MxAy(eBuS(60));
        }

        /// <summary>
        /// Size from eBzw, the same size ResizeBuffers gives the swap chain. XBqQ converts the
        /// other way to set it.
        /// </summary>
        public global::Quaratia.SizeD OBqK()
        {
            return txLv.FxL2.LBR1(eBzw());
        }

        public void XBqQ(global::Quaratia.SizeD size)
        {
            YBL5(txLv.FxL2.BBRa(size));
        }

        /// <summary>
        /// The getter always places the rect at the origin, so the control's own coordinates start
        /// at zero. HitTest and DispatchToView therefore treat locations at the root as already
        /// local. The setter moves and resizes the window through XBL6.
        /// </summary>
        public gxqi.Qxqy Rect
        {
            get => new gxqi.Qxqy(global::Geometry.Vector2D.Zero, OBqK());
            set => XBL6(txLv.FxL2.BBRP(value));
        }

        public cxLw.cxLn Host
        {
            get => _host;
            set => _host = value;
        }

        /// <summary>
        /// Artboards get no parent link, unlike AddChild, and are drawn in the order they were
        /// added.
        /// </summary>
        public void AddElement(Px4a.Qx4u artboard)
        {
            _artboards.Add(artboard);
        }

        public void RemoveElement(Px4a.Qx4u artboard)
        {
            _artboards.Remove(artboard);
        }

        public IEnumerable<ox4y.jx4b> Children => _children;

        /// <summary>
        /// Duplicates are not checked, so adding a child twice lists it twice. List.Remove then
        /// drops only the first entry, while CBk1(null) still clears its parent.
        /// </summary>
        public void AddChild(ox4y.jx4b child)
        {
            _children.Add(child);
            child.CBk1(this);
        }

        public void RemoveChild(ox4y.jx4b child)
        {
            _children.Remove(child);
            child.CBk1(null);
        }

        /// <summary>
        /// Clears each child's parent link before emptying the list. Called only from Dispose.
        /// </summary>
        private void DetachChildren()
        {
            foreach (var child in _children)
            {
                child.CBk1(null);
            }

            _children.Clear();
        }

        /// <summary>
        /// With a rect, only that area is invalidated, through oBza after conversion. Without one,
        /// the whole window is invalidated through tBzi.
        /// </summary>
        public void Invalidate(gxqi.Qxqy? rect = null)
        {
            if (rect.HasValue)
            {
                var bounds = txLv.FxL2.BBRP(rect.Value);
                oBza(ref bounds, false);
                return;
            }

            tBzi(false);
        }

        /// <summary>
        /// Callers must not keep a bitmap across calls, because a larger request disposes the
        /// cached one. The cache only grows: a request that fits in both dimensions returns the
        /// existing bitmap unchanged.
        /// </summary>
        public Bitmap1 FBuU(global::Quaratia.SizeD size)
        {
            var bitmap = _bitmap;
            if (bitmap != null && bitmap.Size.Width >= size.Width && bitmap.Size.Height >= size.Height)
            {
                return bitmap;
            }

            var currentSize = bitmap != null ? txLv.FxL2.IBRK(bitmap.Size) : global::Quaratia.SizeD.Zero;
            _bitmap?.Dispose();
            // A new bitmap is 10% larger than the request and never smaller than the old one.
            // Example: a cached 100 by 100 and a request of 200 by 50 give max(100, 220) by
            // max(100, 55), which is 220 by 100.
            var newSize = new global::Quaratia.SizeD(Math.Max(currentSize.Width, size.Width * 1.1), Math.Max(currentSize.Height, size.Height * 1.1));
            bitmap = new Bitmap1(_surface.GetDeviceContext(), txLv.FxL2.WBRE(newSize), txLv.FxL2.cBx6);
            _bitmap = bitmap;
            return bitmap;
        }

        /// <summary>
        /// The delta is added both to _ScrollDelta and to the current offset; for example, offset
        /// (0,10) with Scroll(0,5) becomes (0,15). With render true, a frame is drawn at once with
        /// an empty rect list and the delta is zeroed after Present. The whole window is
        /// invalidated in either case.
        /// </summary>
        public void Scroll(double x, double y, bool render = true)
        {
            var delta = new global::Geometry.Vector2D(x, y);
            _ScrollDelta = _ScrollDelta + delta;
            _ScrollOffset = GetOffset() + delta;
            var rects = new List<gxqi.Qxqy>();
            if (render)
            {
                Render(rects);
            }

            tBzi(false);
        }

        protected internal override void ACdy(ref ExiO.fxi0 a)
        {
            // The buffers are resized before the host is notified through ksFV and wsV4, so the
            // host already sees surfaces at the size eBzw now reports.
            ResizeBuffers();
            Host?.ksFV();
            Host?.wsV4();
            base.ACdy(ref a);
        }

        private void ResizeBuffers()
        {
            // The surface is null until iBue runs in Create, so resize messages that arrive during
            // window creation do nothing.
            if (_surface == null)
            {
                return;
            }

            var size = eBzw();
            // The device context is released before the swap chain and surface are resized. After
            // that, the content layer, every artboard and every direct child are notified through
            // wBi2 and kBka.
            _surface.ReleaseDeviceContext();
            _device.Resize(size.Width, size.Height);
            _surface.Resize(size.Width, size.Height);
            _contentLayer?.wBi2();
            _artboards.ForEach(artboard => artboard.wBi2());
            foreach (var child in _children)
            {
                child.kBka();
            }
        }

        /// <summary>
        /// Before Window is set, the handle is asked through fJJ2, and a result of 0 falls back to
        /// 96.
        /// </summary>
        public int GetDpi()
        {
            if (Window != null)
            {
                return Window.Dpi;
            }

            var dpi = oxKq.CxK7.fJJ2(VBzK());
            return dpi == 0 ? 96 : dpi;
        }

        /// <summary>
        /// Depth-first: the view is updated, then its artboards from HCdi, then each child
        /// recursively, so a parent's layers update before its descendants'.
        /// </summary>
        private void Update(ox4y.jx4b view)
        {
            view.Update();
            foreach (var artboard in view.HCdi())
            {
                artboard.Update();
            }

            foreach (var child in view.Children)
            {
                Update(child);
            }
        }

        /// <summary>
        /// Draws each visible view's artboard bitmaps in control coordinates, found by summing the
        /// parent offsets, and clipped to clip. Invisible views return before anything is drawn,
        /// including their children.
        /// </summary>
        private void DrawArtboardLayers(ox4y.jx4b view, global::Geometry.Vector2D parentOffset, gxqi.Qxqy clip)
        {
            if (!view.Visible)
            {
                return;
            }

            var offset = parentOffset + view.Rect.Location;
            foreach (var artboard in view.HCdi())
            {
                if (artboard.Bitmap != null)
                {
                    // Source is the artboard's area in control space, cut to clip and shifted back
                    // to artboard-local coordinates. Example: offset (50,20), an SBiL size of 100
                    // by 100 and clip (0,0,120,200) intersect to (50,20,70,100), so source is
                    // (0,0,70,100).
                    var source = new gxqi.Qxqy(offset, artboard.SBiL()).Intersection(clip) - offset;
                    // An artboard wholly outside the clip leaves an empty source and is skipped.
                    if (source.Width <= 0d || source.Height <= 0d)
                    {
                        continue;
                    }

                    // Only the destination uses the offset rounded away from zero, so an offset of
                    // (10.5, 3.2) draws at (11, 3).
                    var target = source + offset.Round(0, MidpointRounding.AwayFromZero);
                    var zoom = artboard.RBgt();
                    // A zoom within 1e-5 of 1 maps source to target unchanged. Below 1, the target
                    // shrinks by zoom and shifts by iBgy times the view scale times (1 - zoom):
                    // zoom 0.5 with iBgy (100,0) and scale 1 moves it 50 right at half size. Above
                    // 1, the source is replaced by a rect at iBgy times scale times (1 - 1/zoom)
                    // with size divided by zoom: zoom 2 gives (50,0) at half size.
                    if (!global::Shared.Numerics.NumberExtensions.IsNear(zoom, 1d, 1e-05))
                    {
                        if (zoom < 1d)
                        {
                            target.Location = target.Location + artboard.iBgy() * Px4R.ControlScaleExtensions.Scale(view) * (1d - zoom);
                            target.Size = target.Size * zoom;
                        }
                        else
                        {
                            source.Location = artboard.iBgy() * Px4R.ControlScaleExtensions.Scale(view) * (1d - 1d / zoom);
                            source.Size = source.Size / zoom;
                        }
                    }

                    // This overload maps the source rect of the bitmap onto the target rect, at
                    // full opacity with linear filtering.
                    _surface.GetDeviceContext().DrawBitmap(artboard.Bitmap, txLv.FxL2.hBRZ(target), 1f, BitmapInterpolationMode.Linear, txLv.FxL2.hBRZ(source));
                }

                foreach (var child in view.Children)
                {
                    // Children get this view's offset as their parent offset and a clip narrowed
                    // to this view's rect in parent coordinates.
                    DrawArtboardLayers(child, offset, clip.Intersection(view.Rect + parentOffset));
                }
            }
        }

        private void Render(List<gxqi.Qxqy> rects)
        {
            // A failed frame is not retried here; the next paint draws again.
            try
            {
                RenderFrame(rects);
                _repaintFailed = 0;
            }
            catch (Exception ex)
            {
                // The cache, surface and swap chain are rebuilt at the current OBqK size, then
                // txLv.FxL2.eBaq is called and Reset runs on the content layer, the artboards and
                // the children.
                if (ex.HResult == RecreateTargetHResult)
                {
                    _bitmap?.Dispose();
                    _bitmap = null;
                    _surface.Dispose();
                    _device.Dispose();
                    iBue(txLv.FxL2.BBRa(OBqK()), _supportTransparency);
                    txLz.OxLm.eBaq();
                    Reset();
                }
                else
                {
                    // Other failures are rethrown nine times in a row. On the tenth,
                    // _repaintFailed reaches 10, the stack trace is logged, an OK message box with
                    // an exclamation icon is shown and the application exits.
                    _repaintFailed++;
                    if (_repaintFailed < 10)
                    {
                        throw;
                    }

                    UVR.EV6.nTiJ(wxDc.FxDB.bJku(561408) + ex.StackTrace);
                    AppRuntime.AppHost.Services.dCth(
                        hVv.VV2.DT1g(wxDc.FxDB.bJku(561540) + UVR.EV6.YTiF() + wxDc.FxDB.bJku(561934)),
                        hVv.VV2.DT1g(wxDc.FxDB.bJku(562022)),
                        Quaratia.Platform.AxMessageBoxButtons.OK,
                        Quaratia.Platform.AxMessageBoxIcon.Exclamation);
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        /// <summary>
        /// Resets the content layer if it exists, every artboard and every direct child. Nested
        /// children are reached only through their parents' own Reset.
        /// </summary>
        public void Reset()
        {
            _contentLayer?.Reset();
            foreach (var artboard in GetElements())
            {
                artboard.Reset();
            }

            foreach (var child in Children)
            {
                child.Reset();
            }
        }

        /// <summary>
        /// Draws in a fixed order so later layers cover earlier ones. All child views update first,
        /// then the background is cleared and the content layer drawn. Next come the top-level
        /// artboards, then each child's artboard layers with its children drawing themselves
        /// through GBkx, and last the bxLI.pxL1 elements from MBL8 with the rects.
        /// </summary>
        private void RenderFrame(List<gxqi.Qxqy> rects)
        {
            txLv.FxL2.ABRg(EBLz());
            // All drawing happens inside these scopes. The swap chain is presented only after
            // every scope has been disposed.
            using (Yx4Q.Mx4A.hBiI(Quaratia.Platform.Win32.Direct2d.DxEvent.DrawingControlRender, null))
            using (txLv.FxL2.iBxK(_surface.GetDeviceContext()))
            using (var context = new mxL9.QxLE(_surface.GetDeviceContext(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, rects, Rect, false, false))
            using (exQj.dxQC.km68(context, default(global::Geometry.Vector2D), double.NaN, double.NaN))
            {
                // Updating before any drawing means every artboard has run Update before its
                // Bitmap is read below.
                foreach (var child in _children)
                {
                    Update(child);
                }

                using (Yx4Q.Mx4A.hBiI(Quaratia.Platform.Win32.Direct2d.DxEvent.DrawingControlBackground, null))
                {
                    context.Clear(GetContent());
                }

                // Drawn at the origin under the artboards. If Bitmap is still null after Update,
                // the layer is skipped for this frame.
                if (_contentLayer != null)
                {
                    _contentLayer.Update();
                    if (_contentLayer.Bitmap != null)
                    {
                        _surface.GetDeviceContext().DrawBitmap(_contentLayer.Bitmap, 1f, BitmapInterpolationMode.Linear);
                    }
                }

                // Top-level artboards are drawn at the origin without clipping, in the order they
                // were added.
                foreach (var artboard in _artboards)
                {
                    using (Yx4Q.Mx4A.hBiI(Quaratia.Platform.Win32.Direct2d.DxEvent.PaintNodeComposite, artboard.LBi8().Name))
                    {
                        if (artboard.Bitmap != null)
                        {
                            _surface.GetDeviceContext().DrawBitmap(artboard.Bitmap, 1f, BitmapInterpolationMode.Linear);
                        }
                    }
                }

                foreach (var child in _children)
                {
                    DrawArtboardLayers(child, global::Geometry.Vector2D.Zero, Rect);
                    foreach (var grandChild in child.Children)
                    {
                        grandChild.GBkx(context);
                    }
                }

                // Only elements that are bxLI.pxL1 layers take part; they receive the same rect
                // list as the frame.
                foreach (var element in MBL8())
                {
                    if (element is bxLI.pxL1 layer)
                    {
                        layer.tCda(context, rects);
                    }
                }
            }

            // A sync interval of 0 presents without waiting for vertical blank. Nothing is
            // presented while the swap chain is null.
            if (_device.SwapChain != null)
            {
                _device.SwapChain.Present(0, SharpDX.DXGI.PresentFlags.None);
            }

            // Reached only when the frame did not throw, so a failed frame keeps the accumulated
            // scroll delta.
            _ScrollDelta = global::Geometry.Vector2D.Zero;
        }

        /// <summary>
        /// Renders at once with an empty rect list, rather than waiting for a paint message.
        /// </summary>
        public void Update()
        {
            Render(new List<gxqi.Qxqy>());
        }

        public global::Geometry.Vector2D GetOffset()
        {
            return _ScrollOffset;
        }

        /// <summary>
        /// Disposing the returned object calls EndPaint, so the using block in OnPaint clears
        /// _painting even when Render throws.
        /// </summary>
        private IDisposable BeginPaint()
        {
            _painting = true;
            return new Disposables.DisposableAction(new Lg5.Ogg(EndPaint), null);
        }

        protected internal override void OnPaint(ref Pxim.bxiw a)
        {
            // A paint that arrives while another is running returns without calling the base
            // handler.
            if (_painting)
            {
                return;
            }

            using (BeginPaint())
            {
                // The region made here is filled by uJJS for this handle, read into a list of
                // rects, and passed to AJxa. Render then runs only if dJW1 returns true; the base
                // handler runs afterwards either way.
                var region = xxef.OxeO.XJxx(0, 0, 0, 0);
                oxKq.CxK7.uJJS(VBzK(), region, false);
                var rects = Sxe0.sxet.lJx4(region).Select(r => txLv.FxL2.ABRg(r)).ToList();
                xxef.OxeO.AJxa(region);
                if (oxKq.CxK7.dJW1(VBzK(), out NxDD.OxDe _, false))
                {
                    Render(rects);
                }
            }

            base.OnPaint(ref a);
        }

        /// <summary>
        /// Writes a Direct2D bitmap as a numbered PNG into a directory that is created if missing.
        /// image must be a SharpDX.Direct2D1.Bitmap and device a SharpDX.Direct2D1.Device, or the
        /// casts throw. The static counter starts at 0 and increases on each call, and File.Create
        /// overwrites an existing file with the same name.
        /// </summary>
        public static void sBuA(object image, object device)
        {
            if (!Directory.Exists(wxDc.FxDB.bJku(562072)))
            {
                Directory.CreateDirectory(wxDc.FxDB.bJku(562072));
            }

            string fileNameFormat = wxDc.FxDB.bJku(562116);
            int index = _screenshotCounter++;
            var bitmap = (SharpDX.Direct2D1.Bitmap) image;
            using (var stream = File.Create(string.Format(fileNameFormat, index)))
            using (var factory = OxLM.RxLi.aBuh().Factory.QueryInterface<SharpDX.WIC.ImagingFactory2>())
            using (var encoder = new SharpDX.WIC.BitmapEncoder(factory, txLv.FxL2.kBx1(Quaratia.Platform.AxImageFormat.Png, true)))
            {
                // The encoder and the frame are initialised before writing, and the frame is
                // committed before the encoder, which WIC needs to finish the file.
                encoder.Initialize(stream);
                using (var frame = new SharpDX.WIC.BitmapFrameEncode(encoder))
                {
                    frame.Initialize();
                    using (var imageEncoder = new SharpDX.WIC.ImageEncoder(factory, (SharpDX.Direct2D1.Device) device))
                    {
                        // Uses the pixel format from txLv.FxL2.GBxr, 96 DPI, no offset and the
                        // bitmap's full pixel size, so the whole bitmap is written unscaled.
                        var parameters = new SharpDX.WIC.ImageParameters(txLv.FxL2.GBxr, 96f, 96f, 0f, 0f, bitmap.PixelSize.Width, bitmap.PixelSize.Height);
                        imageEncoder.WriteFrame(bitmap, frame, parameters);
                    }

                    frame.Commit();
                    encoder.Commit();
                }
            }
        }

        /// <summary>
        /// Returns the deepest view containing location, or null when location is outside view.
        /// Children are tried in list order and the first match wins. Location becomes local by
        /// subtracting each parent's Rect.Location: a point (15,15) over a child at (10,10) is
        /// tested as (5,5) against that child's children. Visibility is not checked here.
        /// </summary>
        private rxLf.IPanelRenderer HitTest(rxLf.IPanelRenderer view, global::Geometry.Vector2D location)
        {
            if (!view.Rect.Contains(location))
            {
                return null;
            }

            location = location - view.Rect.Location;
            foreach (var child in view.Children)
            {
                var result = HitTest(child, location);
                if (result != null)
                {
                    return result;
                }
            }

            return view;
        }

        /// <summary>
        /// Returns true as soon as the point is inside a visible view, whether or not that view or
        /// its children have a host, and this stops siblings being tried. Children are iterated
        /// over a copy of the list, so a handler that changes the children does not break the loop.
        /// </summary>
        private bool DispatchToView(rxLf.IPanelRenderer view, Action<cxLw.cxLn, QvZ.Sv4> action, QvZ.Sv4 args)
        {
            if (!view.Visible)
            {
                return false;
            }

            if (!view.Rect.Contains(args.Location))
            {
                return false;
            }

            // Inside this scope the args carry a location local to view. Before the host call,
            // bvPf further applies 1 divided by the control's scale.
            using (args.QvP2(args.Location - view.Rect.Location))
            {
                foreach (var child in view.Children.ToList())
                {
                    if (DispatchToView(child, action, args))
                    {
                        return true;
                    }
                }

                if (view.Host != null)
                {
                    using (args.bvPf(1d / Px4R.ControlScaleExtensions.Scale(this)))
                    {
                        action(view.Host, args);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A pre-order walk: each view's host gets the action before its children's hosts. Views
        /// without a host are skipped and visibility is ignored.
        /// </summary>
        private void ForEachHost(rxLf.IPanelRenderer view, Action<cxLw.cxLn> action)
        {
            if (view.Host != null)
            {
                action(view.Host);
            }

            foreach (var child in view.Children)
            {
                ForEachHost(child, action);
            }
        }

        /// <summary>
        /// With a captured child, the event goes only to that child's host. The location is taken
        /// relative to the child's KBkZ position and scaled as in DispatchToView, even when the
        /// pointer is outside the child.
        /// </summary>
        private void DispatchToCaptureOrView(Action<cxLw.cxLn, QvZ.Sv4> action, QvZ.Sv4 args)
        {
            if (UBqF() != null)
            {
                using (args.QvP2(args.Location - UBqF().KBkZ()))
                using (args.bvPf(1d / Px4R.ControlScaleExtensions.Scale(this)))
                {
                    action(UBqF().Host, args);
                }

                return;
            }

            DispatchToView(this, action, args);
        }

        /// <summary>
        /// Uses the same capture rule for actions without coordinates: either only the captured
        /// child's host, or every host in the tree.
        /// </summary>
        protected void TBqt(Action<cxLw.cxLn> action)
        {
            if (UBqF() != null)
            {
                action(UBqF().Host);
                return;
            }

            ForEachHost(this, action);
        }

        /// <summary>
        /// Records the hit view as the pressed child only when it is an ox4y.jx4b, so a hit on the
        /// control itself clears it. LBkT receives the location in control coordinates, not the
        /// child's.
        /// </summary>
        private bool PressChildAt(global::Geometry.Vector2D location)
        {
            var view = HitTest(this, location);
            _mouseDownChild = view as ox4y.jx4b;
            var child = _mouseDownChild;
            if (child != null)
            {
                return child.LBkT(location);
            }

            return false;
        }

        private void ReleasePressedChild()
        {
            var child = _mouseDownChild;
            if (child != null)
            {
                child.lBks();
            }

            _mouseDownChild = null;
        }

        /// <summary>
        /// Both dispatches hit-test afresh and ignore capture; hosts get asVT first and UsVq
        /// second.
        /// </summary>
        protected internal override void DCdh(ref CxMS.gxMM a)
        {
            var args = txLv.FxL2.jBx8(a, 1f, default(global::Geometry.Vector2D));
            _lastMouseArgs = args;
            DispatchToView(this, (host, e) => host.asVT(e), args);
            DispatchToView(this, (host, e) => host.UsVq(e), args);
            base.DCdh(ref a);
        }

        protected internal override void eCSz(ref pxMi.cxMy a)
        {
            var args = txLv.FxL2.HBxd(a, 1f, default(global::Geometry.Vector2D));
            // a.RJhH() picks the press edge. There, a child that accepts through PressChildAt
            // keeps the hosts from seeing the press.
            if (a.RJhH())
            {
                _mouseDownHandledByChild = PressChildAt(args.Location);
                _lastMouseArgs = args;
                if (!_mouseDownHandledByChild)
                {
                    DispatchToCaptureOrView((host, e) => host.asVT(e), args);
                }
            }
            else
            {
                _lastMouseArgs = null;
                // The decision made at press time picks between releasing the pressed child and
                // sending hsV0 to the hosts. The flag is then cleared for the next press.
                if (_mouseDownHandledByChild)
                {
                    ReleasePressedChild();
                }
                else
                {
                    DispatchToCaptureOrView((host, e) => host.hsV0(e), args);
                }

                _mouseDownHandledByChild = false;
            }

            base.eCSz(ref a);
        }

        /// <summary>
        /// The hit child receives hBk0 on every move, even when the hovered view is unchanged. When
        /// the hit view changes, the old host gets oBat and the new one MBaw. While the hovered
        /// view is the control itself, nothing changes until ClearHover.
        /// </summary>
        private void UpdateHover(global::Geometry.Vector2D location)
        {
            var view = HitTest(this, location);
            if (view is ox4y.jx4b child)
            {
                child.hBk0(location);
            }

            if (view == _hoverView || _hoverView == this)
            {
                return;
            }

            _hoverView?.Host?.oBat();
            _hoverView = view;
            _hoverView?.Host?.MBaw();
        }

        private void ClearHover()
        {
            _hoverView?.Host?.oBat();
            _hoverView = null;
        }

        protected internal override void QCMc(ref wxMb.gxMR a)
        {
            // Requests a single leave notification per entry into the window, with Size 24 and
            // TME_LEAVE for this handle. jCMY clears the flag so the next move asks again.
            if (!_trackingMouseLeave)
            {
                var track = default(vxKV.TrackMouseEventData);
                track.Size = 24u;
                track.Flags = TrackMouseEventFlags.TME_LEAVE;
                track.Target = VBzK();
                oxKq.CxK7.PJBM(ref track);
                _trackingMouseLeave = true;
            }

            UpdateHover(txLv.FxL2.TBRI(a.Point));
            // A child that took the press also receives every move through kBkv, alongside the
            // normal host dispatch below.
            if (_mouseDownHandledByChild)
            {
                _mouseDownChild.kBkv(txLv.FxL2.TBRI(a.Point));
            }

            var args = txLv.FxL2.BBx9(a, 1f, default(global::Geometry.Vector2D));
            if (a.OJhQ())
            {
                _lastMouseArgs = args;
            }

            DispatchToCaptureOrView((host, e) => host.QsVJ(e), args);
            base.QCMc(ref a);
        }

        protected internal override void pCGH(ref JxMe.lxMK a)
        {
            // Unlike the other mouse handlers, the point is converted through rCdH before
            // dispatch.
            var location = rCdH(txLv.FxL2.TBRI(a.Point));
            DispatchToCaptureOrView((host, e) => host.LsVt(e), txLv.FxL2.fBxH(a, location, 1f));
            base.pCGH(ref a);
        }

        protected internal override void jCMY(ref Kxit.Qxiv a)
        {
            // On leave: tracking is reset, hover is dropped, and RsVu goes to the captured child's
            // host or to every host.
            _trackingMouseLeave = false;
            ClearHover();
            TBqt(host => host.RsVu());
            base.jCMY(ref a);
        }

        /// <summary>
        /// Converts a point by passing a zero-size rect through oBzP and reading back VJgy and
        /// sJgT. rCdH does the same through NBzk.
        /// </summary>
        public global::Geometry.Vector2D wCdd(global::Geometry.Vector2D location)
        {
            var bounds = txLv.FxL2.BBRP(new gxqi.Qxqy(location, global::Quaratia.SizeD.Zero));
            var result = oBzP(ref bounds);
            return new global::Geometry.Vector2D(result.VJgy, result.sJgT);
        }

        public global::Geometry.Vector2D rCdH(global::Geometry.Vector2D position)
        {
            var bounds = txLv.FxL2.BBRP(new gxqi.Qxqy(position, new global::Quaratia.SizeD(0d, 0d)));
            var result = NBzk(ref bounds);
            return new global::Geometry.Vector2D(result.VJgy, result.sJgT);
        }

        protected internal override void gCdb(ref WxMW.GxMD a)
        {
            var info = default(IxKf.lxKO);
            a.mJMk(ref info);
            // GID_BEGIN only resets the timestamp. GID_END and GID_ZOOM go to HandleGesture, other
            // ids are dropped, and the base handler is never called.
            if (info.YJqf == GestureId.GID_BEGIN)
            {
                _lastGestureTimestamp = 0L;
                return;
            }

            if (info.YJqf == GestureId.GID_END || info.YJqf == GestureId.GID_ZOOM)
            {
                HandleGesture(info);
            }
        }

        /// <summary>
        /// Every zoom and end message after the first reuses the origin fixed by the first zoom
        /// message, converted with rCdH.
        /// </summary>
        private void HandleGesture(IxKf.lxKO info)
        {
            QvZ.Sv4 args;
            if (info.YJqf == GestureId.GID_ZOOM)
            {
                if (!_zoomGestureStarted)
                {
                    _zoomGestureStarted = true;
                    _zoomGestureOrigin = rCdH(new global::Geometry.Vector2D(info.uJqe.zJi8, info.uJqe.pJid));
                }

                // Elapsed is the timestamp difference divided by 1000: 1250 then 1300 gives 0.05.
                // The first zoom after GID_BEGIN gets 0.
                var elapsed = _lastGestureTimestamp == 0L ? 0d : (info.oJqS - _lastGestureTimestamp) / 1000d;
                _lastGestureTimestamp = info.oJqS;
                args = txLv.FxL2.CBxF(info, _zoomGestureOrigin, elapsed, false);
            }
            else
            {
                // The end message is built with zero elapsed and true as the last flag, and it
                // frees the origin for the next sequence.
                args = txLv.FxL2.CBxF(info, _zoomGestureOrigin, 0d, true);
                _zoomGestureStarted = false;
            }

            DispatchToCaptureOrView((host, e) => host.VsVh(e), args);
        }

        /// <summary>
        /// When the view under the point changes, only the previous view's host is told, through
        /// rsVb. The new view is reached by the callers' own host calls.
        /// </summary>
        private void UpdateDragOver(global::Geometry.Vector2D point)
        {
            var location = rCdH(point);
            var view = HitTest(this, location);
            if (view == _dragOverView)
            {
                return;
            }

            if (_dragOverView != null)
            {
                _dragOverView.Host.rsVb();
            }

            _dragOverView = view;
        }

        /// <summary>
        /// Clears the drag-over view first, so UpdateDragOver makes no rsVb call, then stores the
        /// converted data for the later handlers. Exceptions are discarded, effect is left
        /// untouched, and 0 is always returned.
        /// </summary>
        uint wxey.dxeb.uCdO(System.Runtime.InteropServices.ComTypes.IDataObject dataObject, int keyState, cxDy.rxDb point, ref int effect)
        {
            try
            {
                _dragOverView = null;
                var location = txLv.FxL2.TBRI(point);
                UpdateDragOver(location);
                _dragData = txLv.FxL2.ABxN(dataObject);
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        /// <summary>
        /// Offers the stored data to the host of the view under the pointer through AsVD. effect is
        /// written back from args.DropEffect even when no view is hit.
        /// </summary>
        uint wxey.dxeb.eCd3(int keyState, cxDy.rxDb point, ref int effect)
        {
            try
            {
                var location = txLv.FxL2.TBRI(point);
                UpdateDragOver(location);
                var args = new pvQ.DragDropEventArgs(_dragData, (Quaratia.Platform.AxDragDropEffects) effect, Quaratia.Platform.AxDragDropEffects.None, location);
                if (_dragOverView != null)
                {
                    _dragOverView.Host.AsVD(args);
                }

                effect = (int) args.DropEffect;
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        /// <summary>
        /// Ends a drag without a drop: the data is cleared, the current view's host gets rsVb, and
        /// the view is forgotten.
        /// </summary>
        uint wxey.dxeb.BCdm()
        {
            try
            {
                _dragData = null;
                if (_dragOverView != null)
                {
                    _dragOverView.Host.rsVb();
                }

                _dragOverView = null;
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        /// <summary>
        /// Follows the same steps as the move handler, but the host gets jsVC. The stored data and
        /// the drag-over view are not cleared here.
        /// </summary>
        uint wxey.dxeb.Drop(object dataObject, int keyState, cxDy.rxDb point, ref int effect)
        {
            try
            {
                var location = txLv.FxL2.TBRI(point);
                UpdateDragOver(location);
                var args = new pvQ.DragDropEventArgs(_dragData, (Quaratia.Platform.AxDragDropEffects) effect, Quaratia.Platform.AxDragDropEffects.None, location);
                if (_dragOverView != null)
                {
                    _dragOverView.Host.jsVC(args);
                }

                effect = (int) args.DropEffect;
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        protected internal override void uCdk(ref uxM6.UxMZ a)
        {
            // While nothing is focused, key messages pass to the base handler unchanged. The
            // control itself can be the focus, in which case its own Host receives the keys.
            var focused = _focused as rxLf.IPanelRenderer;
            if (focused == null)
            {
                base.uCdk(ref a);
                return;
            }

            var args = txLv.FxL2.DBx2(a, true);
            // a.NJhW() chooses between the focused host's CsV9, which can lead to RaiseKeyEvent,
            // and DsVo. The base handler runs afterwards only when args.rvPx() is false.
            if (a.NJhW())
            {
                focused.Host?.CsV9(args, null);
                if (args.rvPx())
                {
                    // When the host marks the key through rvPx, matching character messages are
                    // taken off this window's queue so the key yields no character input.
                    // WM_IME_STARTCOMPOSITION is removed too only when a.nJhR has a value.
                    UxKR.qxK6 message;
                    oxKq.CxK7.xJJa(out message, VBzK(), WM_CHAR, WM_CHAR, PM_REMOVE);
                    oxKq.CxK7.xJJa(out message, VBzK(), WM_SYSCHAR, WM_SYSCHAR, PM_REMOVE);
                    oxKq.CxK7.xJJa(out message, VBzK(), WM_IME_CHAR, WM_IME_CHAR, PM_REMOVE);
                    if (a.nJhR.HasValue)
                    {
                        oxKq.CxK7.xJJa(out message, VBzK(), WM_IME_STARTCOMPOSITION, WM_IME_STARTCOMPOSITION, PM_REMOVE);
                    }
                }
                else
                {
                    RaiseKeyEvent(args);
                }
            }
            else
            {
                focused.Host?.DsVo(args);
            }

            if (args.rvPx())
            {
                return;
            }

            base.uCdk(ref a);
        }

        protected internal override void GCdz(ref SxM4.ixML a)
        {
            var focused = _focused as rxLf.IPanelRenderer;
            if (focused == null)
            {
                base.GCdz(ref a);
                return;
            }

            // A null result from rBx5 skips the host. The base handler is skipped only when args
            // exist and Xvkg() returns true.
            var args = txLv.FxL2.rBx5(a);
            if (args != null)
            {
                focused.Host?.msV8(args, null);
            }

            if (args != null && args.Xvkg())
            {
                return;
            }

            base.GCdz(ref a);
        }

        public ox4y.jx4b UBqF()
        {
            return _capturedChild;
        }

        public LxL0.kxLt fBqf()
        {
            return _focused;
        }

        /// <summary>
        /// Calls oCHf before recording the child. DCHN later notifies its host through TsFY and
        /// clears it.
        /// </summary>
        public void PBqs(ox4y.jx4b child)
        {
            oCHf();
            _capturedChild = child;
        }

        public override void DCHN()
        {
            // Also runs when the parent window is deactivated. The captured child's host is
            // notified before the child is forgotten and the base runs.
            var captured = UBqF();
            if (captured != null)
            {
                captured.Host.TsFY();
            }

            _capturedChild = null;
            base.DCHN();
        }

        public void cBqm(LxL0.kxLt focus)
        {
            // Focus requests are ignored while Window.RBJW() is false.
            if (!Window.RBJW())
            {
                return;
            }

            qBzg();
            if (fBqf() == focus)
            {
                return;
            }

            // A current focus whose QCHu returns false keeps the focus. Otherwise the new target
            // is stored and, unless it is null or the control itself, receives kCHZ.
            if (fBqf() != null && !fBqf().QCHu())
            {
                return;
            }

            _focused = focus;
            if (fBqf() == null || fBqf() == this)
            {
                return;
            }

            fBqf().kCHZ();
        }

        /// <summary>
        /// The control's own kCHZ does nothing and its QCHu always returns true, so focus can
        /// always leave it.
        /// </summary>
        public void kCHZ()
        {
        }

        public bool QCHu()
        {
            return true;
        }

        void rxLf.IPanelRenderer.Activate()
        {
            // Activating the control as a renderer gives it focus through cBqm.
            cBqm(this);
        }

        public oxLP()
        {
            // Only the colour, collections and event holders are set here. The swap chain and
            // surface stay null until iBue, which ResizeBuffers relies on.
            _backgroundColor = norratra.HtN.avcn().PrimaryBackgroundColor;
            _artboards = new List<Px4a.Qx4u>();
            _children = new List<ox4y.jx4b>();
            _changedHandlers = new global::Events.WeakEvent<EventArgs>();
            _keyHandlers = new global::Events.WeakEvent<Cvq.gv7>();
        }

        static oxLP()
        {
            // The window class redraws on horizontal and vertical resize and receives double-click
            // messages. The shared Random used by eBuS is also created here.
            WindowClass = FxSb.KxSR.Create(
                wxDc.FxDB.bJku(562174),
                WindowClassStyles.CS_VREDRAW | WindowClassStyles.CS_HREDRAW | WindowClassStyles.CS_DBLCLKS,
                null,
                null,
                IntPtr.Zero,
                IntPtr.Zero,
                null);
            rand = new Random();
            _screenshotCounter = 0;
        }

        /// <summary>
        /// Returns the window handle from VBzK to callers holding the control as a renderer.
        /// </summary>
        nint rxLf.IPanelRenderer.LCH9()
        {
            return VBzK();
        }

        private void EndPaint()
        {
            _painting = false;
        }

        /// <summary>
        /// The layer that the control's host draws its content into, over the visible part of the
        /// content.
        /// </summary>
        private sealed class ContentLayer : hx4G.Vx48
        {
            /// <summary>
            /// The control whose Host draws into this layer, read again on every draw rather than
            /// cached.
            /// </summary>
            private readonly oxLP owner;

            public ContentLayer(oxLP owner)
                : base(owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Draws nothing while the control has no host. Otherwise it gives the host a new
            /// rvy.pvb over the context and the rect built from the host's GCG9 and SCGZ values.
            /// </summary>
            public override void hCHo(mxL9.QxLE context)
            {
                var host = owner.Host;
                if (host == null)
                {
                    return;
                }

                host.csVk(new rvy.pvb(context, new gxqi.Qxqy(host.GCG9(), host.SCGZ())));
            }
        }
    }
}
