/*
 * A Direct2D-backed child window composes a list of paint nodes and a tree of child elements into
 * a composition swap chain, and routes Win32 mouse, gesture, keyboard, text and drag-drop
 * callbacks to the hosts of those elements. Create builds the window through a shared static
 * factory and then calls fIIC, which must run before any render or resize because it creates the
 * presenter and renderer. Painting runs from OnPaint or Update through RenderRegions into
 * RenderFrame, which updates the tree, clears, draws paint nodes, children and overlays, then
 * presents. The input handlers share a set of fields: capture child, hovered element, drag child,
 * drop target and focused element. Hit testing walks element Rect values, each relative to its
 * parent.
 */
namespace KrT3
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SharpDX.WIC;
    using Direct2D1 = SharpDX.Direct2D1;

    /// <summary>
    /// A native control based on D2D
    /// </summary>
    public class krTG : Jrm4.HrmE, PrZs.srZP, orTC.yrTO, DrT7.xrT5, IDisposable
    {
        /// <summary>
        /// Compared with an exception's HResult in RenderRegions to pick the path that rebuilds the
        /// device resources instead of counting a failure.
        /// </summary>
        private const int D2DERR_RECREATE_TARGET = unchecked((int)0x8899000C);

        private HrT4.frTE window;

        public krTG Root => this;
        /// <summary>
        /// The setter dereferences value, so null can't be assigned. The subscription lets
        /// deactivating the window release any child capture through PFXu.
        /// </summary>
        public HrT4.frTE Window { get => window; set { window = value; window.Deactivate += OnWindowDeactivate; } }

        public orTC.yrTO EFsg() => null;

        /// <summary>
        /// Grow-only bitmap handed out by bIEj. It is created on the renderer's context, so it is
        /// disposed before the renderer in Dispose and when the render target is lost.
        /// </summary>
        Direct2D1.Bitmap1 scratchBitmap;
        Direct2D1.Bitmap1 GetScratchBitmap() => scratchBitmap;
        void SetScratchBitmap(Direct2D1.Bitmap1 a) => scratchBitmap = a;

        XrKJ.WrKo backgroundColor;
        public XrKJ.WrKo IFSr() => backgroundColor;
        public void BFSd(XrKJ.WrKo a) => backgroundColor = a;
        /// <summary>
        /// Composited in list order at full size before any child in RenderFrame, and each one's
        /// bIib is called after a resize.
        /// </summary>
        List<ArEx.rrEb> paintNodes;
        public IEnumerable<rrES.grEn> zFHQ() => paintNodes;
        /// <summary>
        /// Drawn after the paint nodes and hit-tested in list order. GFHf and nFrK keep each
        /// child's parent link (DISL) in step with this list.
        /// </summary>
        List<QrEs.KrEP> children;
        /// <summary>
        /// One factory is shared by every instance. The library filter accepts names such as
        /// "CIRg.Abc2" or "CIRg.Abc2.dll": letters or digits after the prefix, ending in a digit,
        /// with an optional .dll. The function filter accepts any name starting with "QIRw"
        /// followed by at least one character, because the dot is unescaped.
        /// </summary>
        static readonly Or0P.Rr04 windowFactory = new Or0P.Rr04(typeof(krTG).Assembly,
            libraryDirectoryName: "CIRgData",
            libraryFilter: new System.Text.RegularExpressions.Regex("^CIRg\\.[a-zA-Z0-9]+(\\d+)(\\.dll)?$"),
            funcFilter: new System.Text.RegularExpressions.Regex("^QIRw."));
        static Or0P.Rr04 GetWindowFactory() => windowFactory;
        /// <summary>
        /// Kept so that rebuilding after a lost render target in RenderRegions reuses the
        /// transparency setting passed at creation.
        /// </summary>
        bool supportsTransparency;
        Rendering.CompositionSwapChain presenter;
        public Rendering.CompositionSwapChain IIE6() => presenter;
        void SetPresenter(Rendering.CompositionSwapChain a) => presenter = a;
        IrTB.qrT0 renderer;
        public IrTB.qrT0 yFHW() => renderer;
        void SetRenderer(IrTB.qrT0 a) => renderer = a;
        /// <summary>
        /// Handlers are added with a second argument of true and taken out by the matching Remove
        /// method.
        /// </summary>
        private WeakEvents.WeakEvent<EventArgs> simpleEvent;
        public void bIE8(EventHandler a) => simpleEvent.Add(a, true);
        public void qIEt(EventHandler a) => simpleEvent.Remove(a);
        /// <summary>
        /// Raised from sFX1 only when the focused host leaves a key event unhandled.
        /// </summary>
        private WeakEvents.WeakEvent<P7V.y7K> unhandledKeyEvent;
        public void aIer(EventHandler<P7V.y7K> a) => unhandledKeyEvent.Add(a, true);
        public void RIej(EventHandler<P7V.y7K> a) => unhandledKeyEvent.Remove(a);
        private void RaiseUnhandledKey(P7V.y7K a) => unhandledKeyEvent.Raise(this, a);

        static Random random = new Random();
        arTW.YrT2 elementHost;
        /// <summary>
        /// Counts consecutive render failures other than a lost target. Any successful frame resets
        /// it to 0, and the tenth failure in a row ends the application.
        /// </summary>
        int renderFailureCount;
        /// <summary>
        /// scrollOffset sums every PFH4 delta. pendingScroll sums only the deltas since the last
        /// presented frame and is set back to BcjK after Present.
        /// </summary>
        irxv.srxh scrollOffset;
        irxv.srxh pendingScroll;
        /// <summary>
        /// Set for the duration of OnPaint so that a nested paint message during rendering returns
        /// at once.
        /// </summary>
        bool painting;
        /// <summary>
        /// Static, so PNG dumps from all instances get increasing file indices within the process.
        /// </summary>
        static int dumpCounter;
        /// <summary>
        /// childDragging is true from a button-down that BeginChildDrag accepted until the next
        /// button-up. While it is true, moves also go to dragChild.tISi.
        /// </summary>
        bool childDragging;
        QrEs.KrEP dragChild;
        /// <summary>
        /// Written on button-down, on moves where oEro() holds, and set to null on button-up.
        /// </summary>
        K7T.C7v lastMouseEvent;
        /// <summary>
        /// Set once the leave notification has been requested. The leave handler clears it so that
        /// the next move requests it again.
        /// </summary>
        bool trackingMouseLeave;
        orTC.yrTO hovered;
        /// <summary>
        /// Zoom state: zoomOrigin is fixed at the first GID_ZOOM of a gesture, and lastGestureTime
        /// is 0 until a zoom message records its REEz.
        /// </summary>
        bool zoomStarted;
        irxv.srxh zoomOrigin;
        long lastGestureTime;
        /// <summary>
        /// Drag-drop state shared by the four srZP callbacks. dragData is captured on NFXl and
        /// cleared on VFXD.
        /// </summary>
        b5T.p5v dragData;
        orTC.yrTO dropTarget;
        /// <summary>
        /// When set, RouteMouseEvent and eIEE send everything to this child's host, wherever the
        /// pointer is.
        /// </summary>
        QrEs.KrEP captureChild;
        DrT7.xrT5 focused;

        /// <summary>
        /// parent must be both a System.Windows.Forms.Control, for its handle, and an HrT4.frTE,
        /// for Window, or a cast throws. WS_EX_NOREDIRECTIONBITMAP gives the window no redirection
        /// surface, so what it shows comes from the presenter.
        /// </summary>
        public static krTG Create(object parent, bool supportTransparency, DrxM.prxs? rect = null)
        {
            var factory = GetWindowFactory();
            krTG elem = factory.yE2M<krTG>(
                () => new krTG(),
                null,
                Quaratia.Win32Wrapper.User32.WindowStyles.WS_CHILD | Quaratia.Win32Wrapper.User32.WindowStyles.WS_VISIBLE,
                Quaratia.Win32Wrapper.User32.WindowExStyles.WS_EX_NOREDIRECTIONBITMAP,
                null,
                null,
                null,
                null,
                ((System.Windows.Forms.Control)parent).Handle,
                null,
                null,
                new xrmT.Brmv());

            // The rectangle is applied before the presenter exists, so the size read next, which
            // the swap chain is built with, already reflects it.
            if (rect.HasValue)
                elem.AI8G(DirectXInterop.PlatformExtensions.ToIntRect(rect.Value));
            // Window is set before fIIC and before the final check. If hEeB on the window returns
            // anything other than 0, the element is not returned and the exception text comes from
            // qESJ.
            elem.Window = (HrT4.frTE)parent;
            var size = elem.dI8c().Size;
            elem.fIIC(size, supportTransparency);

            if ((int)SrZQ.arZm.hEeB(elem.EI8h(), elem) != 0)
                throw new Exception(fraD.xraI.qESJ(561278));

            return elem;
        }

        /// <summary>
        /// The presenter is created and initialized first, because the renderer is initialized with
        /// it. The old fields are replaced without disposal here, so the rebuild path in
        /// RenderRegions disposes them before calling this.
        /// </summary>
        public void fIIC(VraU.HraJ a, bool b)
        {
            supportsTransparency = b;
            SetPresenter(new Rendering.CompositionSwapChain());
            IIE6().Initialize(EI8h(), a, b);
            SetRenderer(new IrTB.qrT0());
            yFHW().KIIA(EI8h(), IIE6(), a);
        }

        /// <summary>
        /// Losing window activation releases any captured child through PFXu.
        /// </summary>
        private void OnWindowDeactivate(object a, EventArgs b)
        {
            PFXu();
        }

        /// <summary>
        /// Teardown order matters: the scratch bitmap before the renderer whose context made it,
        /// the renderer before the presenter it draws into, then children lose their parent link.
        /// This assumes fIIC has run, since the renderer and presenter are used without null
        /// checks.
        /// </summary>
        protected override void Dispose(bool a)
        {
            var bitmap = GetScratchBitmap();
            bitmap?.Dispose();
            SetScratchBitmap(null);
            yFHW().Dispose();
            SetRenderer(null);
            IIE6().Dispose();
            SetPresenter(null);
            SrZQ.arZm.OEeb(EI8h());
            DetachChildren();
            base.Dispose(a);
        }

        public bool Visible
        {
            get => LI8e();
            set => XrBV.erBK.sEnZ(EI8h(), value ? Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_SHOW : Quaratia.Win32Wrapper.User32.ShowWindowCommands.SW_HIDE);
        }

        public lrbk.FrbA CFHH(Quaratia.Platform.RichTextServices.LineHeightOptions a)
            => new FrTc.prTL(yFHW().tIIf(), a, null, null, false, false);

        /// <summary>
        /// Builds a color from a, 60 by default, and three random bytes. For example, bytes 12, 200
        /// and 7 give snU8(60, 12, 200, 7). The Random is shared by all instances.
        /// </summary>
        public static XrKJ.WrKo TIIz(byte a = 60)
        {
            byte[] c = new byte[3];
            random.NextBytes(c);
            return XrKJ.WrKo.snU8(a, c[0], c[1], c[2]);
        }
        public PrKP.xrK4 GIEQ() => new FrKM.ErKs(krTG.TIIz());
        public xrnm.wrnp lIEh() => DirectXInterop.PlatformExtensions.ToAxSize(EI8I());
        public void WIEo(xrnm.wrnp a) => AIC0(DirectXInterop.PlatformExtensions.ToIntSize(a));
        /// <summary>
        /// The getter always places the rectangle at BcjK with the window's current size. The
        /// setter moves and resizes the window itself.
        /// </summary>
        public DrxM.prxs Rect { get => (DrxM.prxs)(irxv.srxh.BcjK, this.lIEh()); set => AI8G(DirectXInterop.PlatformExtensions.ToIntRect(value)); }

        public arTW.YrT2 Host { get => elementHost; set => elementHost = value; }
        /// <summary>
        /// List.Add keeps duplicates, so a node added twice is composited twice, and qFHy removes
        /// only the first occurrence.
        /// </summary>
        public void qFHX(ArEx.rrEb a)
        {
            paintNodes.Add(a);
        }
        public void qFHy(ArEx.rrEb a) => paintNodes.Remove(a);
        public IEnumerable<QrEs.KrEP> Children => children;
        /// <summary>
        /// The child is added first and then given this control as its parent through DISL. nFrK
        /// reverses both steps.
        /// </summary>
        public void GFHf(QrEs.KrEP a)
        {
            children.Add(a);
            a.DISL(this);
        }
        public void nFrK(QrEs.KrEP a)
        {
            children.Remove(a);
            a.DISL(null);
        }
        private void DetachChildren()
        {
            foreach (var a in children)
                a.DISL(null);
            children.Clear();
        }

        /// <summary>
        /// With a rectangle, it is rounded to integers and passed to bI8s. Without one, iI8x is
        /// called. Both get false.
        /// </summary>
        public void gF8K(DrxM.prxs? a = null)
        {
            if (a.HasValue)
            {
                XraB.ura0 b = DirectXInterop.PlatformExtensions.ToIntRect(a.Value);
                bI8s(ref b, false);
                return;
            }
            iI8x(false);
        }

        /// <summary>
        /// The bitmap only grows. When a request exceeds it in either dimension, the new size is
        /// the larger of the old size and 1.1 times the request, per axis. Example: existing
        /// 100x50, request 120x40 gives max(100, 132) by max(50, 44), which is 132x50. The result
        /// can be larger than asked for, so callers should use only the requested area.
        /// </summary>
        public Direct2D1.Bitmap1 bIEj(xrnm.wrnp a)
        {
            Direct2D1.Bitmap1 bitmap = GetScratchBitmap();
            if (bitmap == null || bitmap.Size.Width < a.Width || bitmap.Size.Height < a.Height)
            {
                SharpDX.Size2F? currentSize = bitmap != null ? bitmap.Size : default(SharpDX.Size2F?);
                xrnm.wrnp oldSize = currentSize.HasValue ? DirectXInterop.PlatformExtensions.ToAxSize(currentSize.GetValueOrDefault()) : xrnm.wrnp.ncIT;
                GetScratchBitmap()?.Dispose();
                xrnm.wrnp newSize = new xrnm.wrnp(Math.Max(oldSize.Width, a.Width * 1.1), Math.Max(oldSize.Height, a.Height * 1.1));
                bitmap = new Direct2D1.Bitmap1(yFHW().tIIf(), DirectXInterop.PlatformExtensions.ToSize2(newSize), DirectXInterop.PlatformExtensions.DefaultBitmapProperties);
                SetScratchBitmap(bitmap);
            }
            return bitmap;
        }

        /// <summary>
        /// Moves the view by (a, b). Example: an offset of (0, 10) with PFH4(0, 5) becomes (0, 15),
        /// and pendingScroll holds the extra (0, 5) until a frame is presented. With c set, it
        /// renders immediately with an empty region list, and iI8x(false) follows in both cases.
        /// </summary>
        public void PFH4(double a, double b, bool c = true)
        {
            irxv.srxh f = new irxv.srxh(a, b);
            pendingScroll = pendingScroll + f;
            SetScrollOffset(qFHt() + f);
            var e = new List<DrxM.prxs>();
            if (c)
                RenderRegions(e);
            iI8x(false);
        }

        /// <summary>
        /// The buffers are resized before the host hears of the change, so the host's pYTq and HYTT
        /// calls already see the new size.
        /// </summary>
        protected internal override void GFH2(ref yrmO.Lrm7 a)
        {
            ResizeBuffers();
            Host?.pYTq();
            Host?.HYTT();
            base.GFH2(ref a);
        }

        /// <summary>
        /// Returns early while no renderer exists, which can happen for size messages before fIIC
        /// runs. The presenter is resized between the renderer's QIIs and tIIx calls, and paint
        /// nodes and children are notified only after both have the new size.
        /// </summary>
        private void ResizeBuffers()
        {
            if (yFHW() == null)
                return;
            VraU.HraJ size = EI8I();
            yFHW().QIIs();
            IIE6().Resize(size.pEFI, size.REFE);
            yFHW().tIIx(size.pEFI, size.REFE);
            paintNodes.ForEach(x => x.bIib());
            foreach (QrEs.KrEP child in children)
                child.eISs();
        }

        /// <summary>
        /// Resolves the DPI in three steps: the owning window's value, else MEcb on this window
        /// when it is not 0, else 96.
        /// </summary>
        public int EFQd()
        {
            if (Window != null)
                return Window.CIcl();
            var dpi = XrBV.erBK.MEcb(EI8h());
            if (dpi != 0)
                return dpi;
            return 96;
        }

        /// <summary>
        /// Depth-first: each element is updated, then its own nodes, then its children, so a parent
        /// is always current before its descendants draw.
        /// </summary>
        private void Update(QrEs.KrEP con)
        {
            con.Update();
            foreach (rrES.grEn node in con.zFHQ())
                node.Update();
            foreach (QrEs.KrEP child in con.Children)
                Update(child);
        }

        /// <summary>
        /// b is the parent's origin in control coordinates and c the clip rectangle. An invisible
        /// element skips its whole subtree. The child recursion sits inside the node loop, so it
        /// runs once for each of a's nodes, and an element with no nodes draws none of its children
        /// here.
        /// </summary>
        private void DrawChild(QrEs.KrEP a, irxv.srxh b, DrxM.prxs c)
        {
            if (!a.Visible)
                return;
            DrxM.prxs bounds = a.Rect;
            irxv.srxh origin = b + bounds.Location;
            foreach (rrES.grEn node in a.zFHQ())
            {
                if (node.Bitmap != null)
                {
                    bounds = new DrxM.prxs(origin, node.qI3n());
                    // source is the visible part of the node in node-local coordinates. target is
                    // the same area placed at the origin rounded to whole pixels, away from zero.
                    DrxM.prxs source = bounds.Intersection(c) - origin;
                    if (source.Width <= 0d || source.Height <= 0d)
                        continue;
                    DrxM.prxs target = source + origin.kcrv(0, MidpointRounding.AwayFromZero);
                    // A node scale below 1 shrinks the target around the scaled PI3u anchor.
                    // Example: scale 0.5, anchor (10, 0), element Scale 2 moves the target by (10,
                    // 0) and halves its size. Above 1, the source is cropped instead: scale 2 with
                    // the same anchor sets the source location to (10, 0) and halves its size.
                    if (!global::MathUtilities.MathExtensions.IsClose(node.AI3E(), 1d, 1e-05))
                    {
                        if (node.AI3E() < 1d)
                        {
                            target.Location = target.Location + node.PI3u() * (double)rrE4.FrEE.Scale(a) * (1d - node.AI3E());
                            target.Size = target.Size * node.AI3E();
                        }
                        else
                        {
                            source.Location = node.PI3u() * (double)rrE4.FrEE.Scale(a) * (1d - 1d / node.AI3E());
                            source.Size = source.Size / node.AI3E();
                        }
                    }
                    yFHW().tIIf().DrawBitmap(node.Bitmap, DirectXInterop.PlatformExtensions.ToRawRectangleF(target), 1f, Direct2D1.BitmapInterpolationMode.Linear, DirectXInterop.PlatformExtensions.ToRawRectangleF(source));
                }
                foreach (QrEs.KrEP child in a.Children)
                    DrawChild(child, origin, c.Intersection(a.Rect + b));
            }
        }

        /// <summary>
        /// Success resets the failure count. A lost target disposes the device resources, rebuilds
        /// them at the current size, calls AIR4 and resets every node so it repaints; the exception
        /// is then swallowed, so this frame is not redrawn. Any other error is rethrown for
        /// failures 1 to 9 in a row. The 10th is logged, shown in a message box, and the
        /// application exits.
        /// </summary>
        private void RenderRegions(List<DrxM.prxs> a)
        {
            try
            {
                RenderFrame(a);
                renderFailureCount = 0;
            }
            catch (Exception b)
            {
                if (b.HResult == D2DERR_RECREATE_TARGET)
                {
                    // the render target was lost: recreate the device resources
                    GetScratchBitmap()?.Dispose();
                    SetScratchBitmap(null);
                    yFHW().Dispose();
                    IIE6().Dispose();
                    fIIC(DirectXInterop.PlatformExtensions.ToIntSize(lIEh()), supportsTransparency);
                    HrTj.VrTw.AIR4();
                    Reset();
                }
                else
                {
                    renderFailureCount++;
                    if (renderFailureCount < 10)
                        throw;
                    Rf4.Logger.Write(string.Concat(fraD.xraI.qESJ(561330), b.StackTrace.ToString()));
                    B7o.O78.jq5V().kFRq(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(561462), Rf4.Logger.LogDirectory, fraD.xraI.qESJ(561856))), DfF.nf1.i2JE(fraD.xraI.qESJ(561944)), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Exclamation);
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        /// <summary>
        /// Resets only this control's paint nodes and its direct children. Any deeper reset is up
        /// to each child's Reset.
        /// </summary>
        public void Reset()
        {
            foreach (rrES.grEn node in zFHQ())
                node.Reset();
            foreach (QrEs.KrEP child in Children)
                child.Reset();
        }

        /// <summary>
        /// The nested scopes fix the drawing order: update the tree, clear to the background,
        /// composite paint nodes unscaled at the origin, draw children clipped to Rect, let
        /// grandchildren draw through BIS6, then draw overlays from pICV with the dirty regions a.
        /// Only CrTH items are drawn.
        /// </summary>
        private void RenderFrame(List<DrxM.prxs> a)
        {
            DirectXInterop.PlatformExtensions.ToAxRect(dI8c());
            using (irEN.MrEe.AIiT(Quaratia.Platform.Win32.Direct2d.DxEvent.DrawingControlRender, null))
            using (DirectXInterop.PlatformExtensions.BeginDrawScope(yFHW().tIIf()))
            using (var context = new FrTc.prTL(yFHW().tIIf(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, a, Rect, false, false))
            using (lrVk.hrVA.vnvb(context, default(irxv.srxh), double.NaN, double.NaN))
            {
                foreach (QrEs.KrEP child in children)
                    Update(child);
                using (irEN.MrEe.AIiT(Quaratia.Platform.Win32.Direct2d.DxEvent.DrawingControlBackground, null))
                {
                    context.Clear(IFSr());
                }
                foreach (ArEx.rrEb node in paintNodes)
                {
                    using (irEN.MrEe.AIiT(Quaratia.Platform.Win32.Direct2d.DxEvent.PaintNodeComposite, node.xIiV().Name))
                    {
                        if (node.Bitmap != null)
                            yFHW().tIIf().DrawBitmap(node.Bitmap, 1f, Direct2D1.BitmapInterpolationMode.Linear);
                    }
                }
                foreach (QrEs.KrEP child in children)
                {
                    DrawChild(child, irxv.srxh.BcjK, Rect);
                    foreach (QrEs.KrEP grandChild in child.Children)
                        grandChild.BIS6(context);
                }
                foreach (JrmX.Urmf item in pICV())
                {
                    if (item is MrT6.CrTH overlay)
                        overlay.oFHV(context, a);
                }
            }
            // Present runs after the draw scope has closed, with sync interval 0. If anything
            // throws earlier, pendingScroll keeps its accumulated value.
            if (IIE6().GetSwapChain() != null)
                IIE6().GetSwapChain().Present(0, SharpDX.DXGI.PresentFlags.None);
            pendingScroll = irxv.srxh.BcjK;
        }

        /// <summary>
        /// Renders the whole frame with an empty region list, the same path PFH4 takes.
        /// </summary>
        public void Update()
        {
            RenderRegions(new List<DrxM.prxs>());
        }

        public irxv.srxh qFHt() => scrollOffset;
        void SetScrollOffset(irxv.srxh a) => scrollOffset = a;

        /// <summary>
        /// The returned disposable clears painting, so the flag resets even if rendering throws
        /// inside the using block.
        /// </summary>
        IDisposable BeginPaintScope()
        {
            painting = true;
            return new Disposal.DisposableAction(new gHU.FHJ(EndPaintScope), null);
        }
        void EndPaintScope() => painting = false;

        /// <summary>
        /// The region handle is created, filled from this window by lEcz, split into rectangles and
        /// released with gEls before rendering, so it does not outlive the call. Rendering happens
        /// only when zEYL returns true, and base.OnPaint runs either way.
        /// </summary>
        protected internal override void OnPaint(ref hrmw.KrmW a)
        {
            if (painting) return;
            using (this.BeginPaintScope())
            {
                List<DrxM.prxs> rects;
                IntPtr region = JrZC.mrZO.mEl6(0, 0, 0, 0);
                XrBV.erBK.lEcz(EI8h(), region, false);
                XraB.ura0[] regionRects = wrZ7.CrZ5.cEld(region);
                rects = regionRects.Select(x => DirectXInterop.PlatformExtensions.ToAxRect(x)).ToList();
                JrZC.mrZO.gEls(region);
                XraB.ura0 updateRect;
                if (XrBV.erBK.zEYL(EI8h(), out updateRect, false))
                    RenderRegions(rects);
            }
            base.OnPaint(ref a);
        }

        /// <summary>
        /// a must be a Direct2D1.Bitmap and b a Direct2D1.Device, or the casts throw. The directory
        /// is created on demand, and each call writes a new PNG named from dumpCounter. The image
        /// is written at 96 DPI and its full pixel size, and the frame is committed before the
        /// encoder.
        /// </summary>
        public static void gIEq(object a, object b)
        {
            if (!System.IO.Directory.Exists(fraD.xraI.qESJ(561994)))
                System.IO.Directory.CreateDirectory(fraD.xraI.qESJ(561994));
            using (var fout = System.IO.File.Create(string.Format(fraD.xraI.qESJ(562038), krTG.dumpCounter++)))
            using (var factory2 = urTp.SrTM.lIIe().DISt().QueryInterface<ImagingFactory2>())
            using (var bitmapEncoder = new BitmapEncoder(factory2, DirectXInterop.PlatformExtensions.ToContainerFormat(Quaratia.Platform.AxImageFormat.Png, true)))
            {
                bitmapEncoder.Initialize((System.IO.Stream)fout);
                using (var frameEncode = new BitmapFrameEncode(bitmapEncoder))
                {
                    frameEncode.Initialize();
                    using (var imageEncoder = new ImageEncoder(factory2, (Direct2D1.Device)b))
                    {
                        var imageParameters = new ImageParameters(DirectXInterop.PlatformExtensions.DefaultPixelFormat, 96f, 96f, 0f, 0f, ((Direct2D1.Bitmap)a).PixelSize.Width, ((Direct2D1.Bitmap)a).PixelSize.Height);
                        imageEncoder.WriteFrame((Direct2D1.Image)a, frameEncode, ref imageParameters);
                    }
                    frameEncode.Commit();
                    bitmapEncoder.Commit();
                }
            }
        }

        /// <summary>
        /// b is in a's parent coordinates and is made local before the children are tested. The
        /// first child in list order that contains the point wins, and the search descends, so the
        /// deepest hit is returned. Example: a.Rect at (10, 10) and a point at (15, 20) tests the
        /// children at (5, 10). Visibility is not checked here.
        /// </summary>
        orTC.yrTO FindElementAt(orTC.yrTO a, irxv.srxh b)
        {
            if (a.Rect.Contains(b))
            {
                b = b - a.Rect.Location;
                foreach (QrEs.KrEP e in a.Children)
                {
                    orTC.yrTO f = this.FindElementAt(e, b);
                    if (f != null)
                        return f;
                }
                return a;
            }
            return null;
        }

        /// <summary>
        ///  A recursive callback routine to find the control and dispatch an event
        /// </summary>
        bool DispatchToElement(orTC.yrTO a, Action<arTW.YrT2, K7T.C7v> b, K7T.C7v c)
        {
            // Returns true whenever the point is inside a's rectangle, even if no host handled the
            // event, which stops any siblings from being tried. The event's location is local only
            // inside the dqSJ scope. Children are iterated over a copy, so a handler may change
            // the child list.
            if (!a.Visible)
                return false;
            if (a.Rect.Contains(c.Location))
            {
                using (c.dqSJ(c.Location - a.Rect.Location))
                {
                    foreach (QrEs.KrEP child in a.Children.ToList())
                        if (this.DispatchToElement(child, b, c))
                            return true;
                    if (a.Host != null)
                        using (c.aqS4(1d / rrE4.FrEE.Scale(this)))
                            b(a.Host, c);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pre-order over the whole tree, visiting every host, including those of invisible
        /// elements.
        /// </summary>
        void ForEachHost(orTC.yrTO a, Action<arTW.YrT2> b)
        {
            if (a.Host != null)
            {
                b(a.Host);
            }
            foreach (QrEs.KrEP child in a.Children)
            {
                this.ForEachHost(child, b);
            }
        }
        /// <summary>
        /// With a capture child, the event is shifted by that child's KISP offset and scaled by the
        /// inverse of this control's scale, then sent only to its host. Otherwise it is dispatched
        /// by position.
        /// </summary>
        void RouteMouseEvent(Action<arTW.YrT2, K7T.C7v> a, K7T.C7v b)
        {
            if (xIEX() != null)
            {
                using (b.dqSJ(b.Location - xIEX().KISP()))
                using (b.aqS4(1d / rrE4.FrEE.Scale(this)))
                {
                    a(xIEX().Host, b);
                }
                return;
            }
            this.DispatchToElement(this, a, b);
        }
        /// <summary>
        /// Sends to the capture child's host only, or otherwise to every host in the tree.
        /// </summary>
        protected void eIEE(Action<arTW.YrT2> a)
        {
            if (xIEX() != null)
            {
                a(xIEX().Host);
            }
            else
            {
                this.ForEachHost(this, a);
            }
        }
        /// <summary>
        /// dragChild is null when the hit is not a KrEP. The drag starts only if that child's vISl
        /// accepts the point.
        /// </summary>
        private bool BeginChildDrag(irxv.srxh a)
        {
            orTC.yrTO hit = FindElementAt(this, a);
            dragChild = hit as QrEs.KrEP;
            if (dragChild != null)
                return dragChild.vISl(a);
            return false;
        }
        private void EndChildDrag()
        {
            if (dragChild != null)
                dragChild.AIS3();
            dragChild = null;
        }
        /// <summary>
        /// Both calls are positional dispatches that ignore the capture child, and they are made as
        /// two separate passes, nYTx then eYTf.
        /// </summary>
        protected internal override void bFHG(ref LrQm.urQp a)
        {
            K7T.C7v b = DirectXInterop.PlatformExtensions.ToMouseEvent(a, 1f, default(irxv.srxh));
            lastMouseEvent = b;
            this.DispatchToElement(this, (host, args) => host.nYTx(args), b);
            this.DispatchToElement(this, (host, args) => host.eYTf(args), b);
            base.bFHG(ref a);
        }
        /// <summary>
        /// A press accepted by BeginChildDrag is not routed to any host. A release either ends that
        /// drag or is routed as KYT9, and the drag flag is cleared in both cases.
        /// </summary>
        protected internal override void zF6p(ref jrQM.frQs a)
        {
            K7T.C7v d = DirectXInterop.PlatformExtensions.ToMouseEvent(a, 1f, default(irxv.srxh));
            if (a.uErv())
            {
                this.childDragging = BeginChildDrag(d.Location);
                lastMouseEvent = d;
                if (!childDragging)
                    this.RouteMouseEvent((host, args) => host.nYTx(args), d);
            }
            else
            {
                lastMouseEvent = null;
                if (childDragging)
                    EndChildDrag();
                else
                    this.RouteMouseEvent((host, args) => host.KYT9(args), d);
                childDragging = false;
            }
            base.zF6p(ref a);
        }

        bool IsTrackingMouseLeave() => trackingMouseLeave;
        void SetTrackingMouseLeave(bool a) => trackingMouseLeave = a;
        orTC.yrTO GetHovered() => hovered;
        void SetHovered(orTC.yrTO a) => hovered = a;

        /// <summary>
        /// The hit child gets aISR on every move. Hosts get jIRE or TIRI only when the hovered
        /// element changes. Once the hovered element is this control itself, it stays until
        /// ClearHover.
        /// </summary>
        private void UpdateHover(irxv.srxh a)
        {
            orTC.yrTO hit = FindElementAt(this, a);
            if (hit is QrEs.KrEP child)
                child.aISR(a);
            if (hit == GetHovered())
                return;
            if (GetHovered() == this)
                return;
            GetHovered()?.Host?.jIRE();
            SetHovered(hit);
            GetHovered()?.Host?.TIRI();
        }
        private void ClearHover()
        {
            GetHovered()?.Host?.jIRE();
            SetHovered(null);
        }
        /// <summary>
        /// The leave notification is requested only once until the leave handler clears the flag.
        /// dragChild.tISi receives the raw window point, not a local one.
        /// </summary>
        protected internal override void PFvW(ref crQP.DrQ4 a)
        {
            if (!IsTrackingMouseLeave())
            {
                var track = default(erB3.HrBG);
                track.SEEl = 24u;
                track.TEER = Quaratia.Win32Wrapper.User32.TrackMouseEventFlags.TME_LEAVE;
                track.yEEi = EI8h();
                XrBV.erBK.oEn1(ref track);
                SetTrackingMouseLeave(true);
            }
            UpdateHover(DirectXInterop.PlatformExtensions.ToAxPoint(a.Point));
            if (childDragging)
                dragChild.tISi(DirectXInterop.PlatformExtensions.ToAxPoint(a.Point));
            K7T.C7v b = DirectXInterop.PlatformExtensions.ToMouseEvent(a, 1f, default(irxv.srxh));
            if (a.oEro())
                lastMouseEvent = b;
            this.RouteMouseEvent((host, args) => host.kYTo(args), b);
            base.PFvW(ref a);
        }
        protected internal override void QFVo(ref UrQ0.LrQQ a)
        {
            // The point is converted with hFHz before being passed to ToMouseEvent alongside the
            // message.
            var d = hFHz(DirectXInterop.PlatformExtensions.ToAxPoint(a.Point));
            this.RouteMouseEvent((host, args) => host.DYTk(args), DirectXInterop.PlatformExtensions.ToMouseEvent(a, d, 1f));
            base.QFVo(ref a);
        }
        /// <summary>
        /// Clearing the flag lets the next move request leave tracking again. Hover is dropped
        /// before the hosts are told through YYTK.
        /// </summary>
        protected internal override void zFvX(ref Irm5.QrmF a)
        {
            SetTrackingMouseLeave(false);
            ClearHover();
            eIEE(host => host.YYTK());
            base.zFvX(ref a);
        }

        /// <summary>
        /// The point is wrapped in a zero-size rectangle to reuse the rectangle conversion wI8m.
        /// Its LE3u and UE3l corner is returned. hFHz does the same with OI8U.
        /// </summary>
        public irxv.srxh OFHq(irxv.srxh a)
        {
            XraB.ura0 b = DirectXInterop.PlatformExtensions.ToIntRect(new DrxM.prxs(a, xrnm.wrnp.ncIT));
            XraB.ura0 c = wI8m(ref b);
            return new irxv.srxh(c.LE3u, c.UE3l);
        }
        public irxv.srxh hFHz(irxv.srxh a)
        {
            XraB.ura0 b = DirectXInterop.PlatformExtensions.ToIntRect(new DrxM.prxs(a, new xrnm.wrnp(0d, 0d)));
            XraB.ura0 c = OI8U(ref b);
            return new irxv.srxh(c.LE3u, c.UE3l);
        }
        /// <summary>
        /// GID_BEGIN only resets the timing. Only GID_END and GID_ZOOM are handled; other gestures
        /// are ignored, and base is never called.
        /// </summary>
        protected internal override void mFXo(ref IrQZ.ArQB a)
        {
            RrBC.YrBO b = default(RrBC.YrBO);
            a.mEjU(ref b);
            if (b.dEEN == Quaratia.Win32Wrapper.User32.GestureId.GID_BEGIN)
            {
                lastGestureTime = 0L;
                return;
            }
            if (b.dEEN == Quaratia.Win32Wrapper.User32.GestureId.GID_END || b.dEEN == Quaratia.Win32Wrapper.User32.GestureId.GID_ZOOM)
                HandleGesture(b);
        }

        /// <summary>
        /// The first zoom message of a gesture fixes the origin. elapsed is the REEz difference
        /// divided by 1000 and is 0 for the first zoom message after GID_BEGIN. Example: 5000 then
        /// 5250 gives 0.25. GID_END reuses the stored origin with 0 and true, then allows the next
        /// zoom to set a new origin.
        /// </summary>
        private void HandleGesture(RrBC.YrBO a)
        {
            K7T.C7v b;
            if (a.dEEN == Quaratia.Win32Wrapper.User32.GestureId.GID_ZOOM)
            {
                if (!zoomStarted)
                {
                    zoomStarted = true;
                    zoomOrigin = hFHz(new irxv.srxh(a.yEEC.eEiV, a.yEEC.cEiD));
                }
                double elapsed = lastGestureTime != 0L ? (a.REEz - lastGestureTime) / 1000d : 0d;
                lastGestureTime = a.REEz;
                b = DirectXInterop.PlatformExtensions.ToMouseEvent(a, zoomOrigin, elapsed, false);
            }
            else
            {
                b = DirectXInterop.PlatformExtensions.ToMouseEvent(a, zoomOrigin, 0d, true);
                zoomStarted = false;
            }
            this.RouteMouseEvent((host, args) => host.VYTA(args), b);
        }

        private b5T.p5v GetDragData() => dragData;
        void SetDragData(b5T.p5v a) => dragData = a;
        orTC.yrTO GetDropTarget() => dropTarget;
        void SetDropTarget(orTC.yrTO a) => dropTarget = a;
        /// <summary>
        /// Only the old target is told through MYTt when the target changes. The new one first
        /// hears of the drag through the next hYTz or sYT8 call.
        /// </summary>
        void UpdateDropTarget(irxv.srxh a)
        {
            irxv.srxh b = hFHz(a);
            orTC.yrTO c = FindElementAt(this, b);
            if (c == GetDropTarget())
                return;
            if (GetDropTarget() != null)
                GetDropTarget().Host.MYTt();
            SetDropTarget(c);
        }

        /// <summary>
        /// All four drag-drop callbacks swallow exceptions and return 0. This one starts from no
        /// target, so the first target is not told MYTt, and captures the data for the later calls.
        /// </summary>
        uint PrZs.srZP.NFXl(System.Runtime.InteropServices.ComTypes.IDataObject a, int b, Wras.kraP c, ref int d)
        {
            try {
                SetDropTarget(null);
                irxv.srxh e = DirectXInterop.PlatformExtensions.ToAxPoint(c);
                UpdateDropTarget(e);
                SetDragData(DirectXInterop.PlatformExtensions.FromComDataObject(a));
            } catch (Exception) {
            }
            return 0;
        }
        /// <summary>
        /// Builds the event from the stored data and the effects passed in c, lets the target's
        /// host adjust it, and writes kqFK() back into c, even when there is no target.
        /// </summary>
        uint PrZs.srZP.FFX9(int a, Wras.kraP b, ref int c)
        {
            try {
                irxv.srxh d = DirectXInterop.PlatformExtensions.ToAxPoint(b);
                UpdateDropTarget(d);
                G7N.I7e e = new G7N.I7e(GetDragData(), (Quaratia.Platform.AxDragDropEffects)c, Quaratia.Platform.AxDragDropEffects.None, d);
                orTC.yrTO f = GetDropTarget();
                if (f != null)
                    f.Host.hYTz(e);
                c = (int)e.kqFK();
            } catch (Exception) {
            }
            return 0;
        }
        uint PrZs.srZP.VFXD()
        {
            try {
                SetDragData(null);
                orTC.yrTO d = GetDropTarget();
                if (d != null)
                    d.Host.MYTt();
                SetDropTarget(null);
            } catch (Exception) {
            }
            return 0;
        }
        /// <summary>
        /// Same flow as FFX9 but calls sYT8. dragData is not cleared here; that happens only in
        /// VFXD.
        /// </summary>
        uint PrZs.srZP.Drop(object a, int b, Wras.kraP c, ref int d)
        {
            try {
                irxv.srxh e = DirectXInterop.PlatformExtensions.ToAxPoint(c);
                UpdateDropTarget(e);
                G7N.I7e f = new G7N.I7e(GetDragData(), (Quaratia.Platform.AxDragDropEffects)d, Quaratia.Platform.AxDragDropEffects.None, e);
                orTC.yrTO g = GetDropTarget();
                if (g != null)
                    g.Host.sYT8(f);
                d = (int)f.kqFK();
            } catch (Exception) {
            }
            return 0;
        }

        /// <summary>
        /// Only a focused element that is a yrTO receives keys; otherwise base handles the message.
        /// Whether the host handles the event through eYZO decides whether the pending messages are
        /// removed, or unhandledKeyEvent is raised instead, and whether base runs.
        /// </summary>
        protected internal override void sFX1(ref RrQE.crQT a)
        {
            orTC.yrTO target = DIEN() as orTC.yrTO;
            if (target == null)
            {
                base.sFX1(ref a);
                return;
            }
            P7V.y7K d = DirectXInterop.PlatformExtensions.ToKeyEvent(a, true);
            if (a.UErS())
            {
                target.Host?.eYZO(d, null);
                if (d.sqFt())
                {
                    // drop the character messages produced by the handled key
                    lrB4.TrBE msg;
                    XrBV.erBK.uEcs(out msg, EI8h(), 258u, 258u, 1u);
                    XrBV.erBK.uEcs(out msg, EI8h(), 262u, 262u, 1u);
                    XrBV.erBK.uEcs(out msg, EI8h(), 646u, 646u, 1u);
                    // The fourth removal happens only when a.RErA has a value.
                    if (a.RErA.HasValue)
                        XrBV.erBK.uEcs(out msg, EI8h(), 269u, 269u, 1u);
                }
                else
                {
                    this.RaiseUnhandledKey(d);
                }
            }
            else
            {
                target.Host?.UYZj(d);
            }
            if (!d.sqFt())
                base.sFX1(ref a);
        }
        /// <summary>
        /// Text input goes to the focused element's host. Returning early when Cq5j() reports it
        /// handled keeps base from processing the same input.
        /// </summary>
        protected internal override void pFXc(ref qrQv.NrQh a)
        {
            orTC.yrTO target = DIEN() as orTC.yrTO;
            if (target == null)
            {
                base.pFXc(ref a);
                return;
            }
            c7p.z7M d = DirectXInterop.PlatformExtensions.ToTextInput(a);
            if (d != null)
            {
                target.Host?.NYZ7(d, null);
                if (d.Cq5j())
                    return;
            }
            base.pFXc(ref a);
        }

        public QrEs.KrEP xIEX() => captureChild;
        void SetCaptureChild(QrEs.KrEP a) => captureChild = a;

        public DrT7.xrT5 DIEN() => focused;
        void SetFocused(DrT7.xrT5 a) => focused = a;

        /// <summary>
        /// FFXh is called before the child is recorded, so later mouse routing goes only to that
        /// child's host.
        /// </summary>
        public void HIE3(QrEs.KrEP a)
        {
            FFXh();
            SetCaptureChild(a);
        }
        /// <summary>
        /// The capture child's host is told through oYTR before capture is cleared. The window
        /// deactivation handler also reaches this method.
        /// </summary>
        public override void PFXu()
        {
            QrEs.KrEP child = xIEX();
            if (child != null)
                child.Host.oYTR();
            SetCaptureChild(null);
            base.PFXu();
        }

        /// <summary>
        /// Nothing changes unless the window passes JIcS. The current focus can veto the change by
        /// returning false from SFXg. The new element gets TFXC unless it is null or this control,
        /// whose SFXg always returns true and whose TFXC does nothing.
        /// </summary>
        public void aIEF(DrT7.xrT5 a)
        {
            if (!Window.JIcS())
                return;
            VI89();
            if (DIEN() == a)
                return;
            if (DIEN() != null && !DIEN().SFXg())
                return;
            SetFocused(a);
            if (DIEN() == null || DIEN() == this)
                return;
            DIEN().TFXC();
        }
        public void TFXC()
        {
        }
        public bool SFXg() => true;

        void orTC.yrTO.yFXM() => aIEF(this);

        /// <summary>
        /// The factory in Create calls this constructor before the window exists, so only the
        /// managed state is set up here. The background color comes from PrimaryBackgroundColor of
        /// Uqam().
        /// </summary>
        public krTG()
        {
            backgroundColor = hOX.TOf.Uqam().PrimaryBackgroundColor;
            paintNodes = new List<ArEx.rrEb>();
            children = new List<QrEs.KrEP>();
            simpleEvent = new WeakEvents.WeakEvent<EventArgs>();
            unhandledKeyEvent = new WeakEvents.WeakEvent<P7V.y7K>();
        }

        IntPtr orTC.yrTO.bFXF() => EI8h();
    }
}
