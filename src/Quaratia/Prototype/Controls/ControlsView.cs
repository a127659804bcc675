/*
 * Hosts a child Win32 window that draws a tree of child nodes and annotation nodes through a
 * Direct2D swap chain. It also routes mouse, touch-zoom, keyboard, character and OLE drag-and-drop
 * input to the node hosts under the pointer or holding focus. Create builds the native window,
 * attaches it to its parent form, makes the swap chain and device context, then registers the view
 * as a drop target; Dispose undoes these steps. Update, ScrollBy and OnPaint all draw through
 * RenderSafely, which calls Render and rebuilds the device objects when Direct2D reports a lost
 * target. Pressed, hovered, drag-over, captured and focused nodes are kept in fields between
 * messages, so each up, leave or release call relies on the state left by its matching down, enter
 * or capture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.Win32;
using Quaratia.Platform.Win32.Direct2d;
using Quaratia.Prototype.Core;
using Quaratia.Prototype.Core.PlatformAbstraction;
using Quaratia.Prototype.Models;
using Quaratia.Win32Wrapper;
using SharpDX.Direct2D1;
using SharpDX.WIC;
using Quaratia.Localization;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using DoubleUtil = global::Quaratia.Platform.MathUtil;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxKeyEventArgs = global::Cvq.gv7;

namespace Quaratia.Prototype.Controls
{
    /// <summary>
    /// The view implements IDropTarget itself, so Create passes the view object to RegisterDragDrop
    /// and the OLE drag callbacks below arrive on it.
    /// </summary>
    public class ControlsView : NativeControl, IDropTarget, IViewNode, IFocusable, IDisposable
    {
        // D2DERR_RECREATE_TARGET
        private const int D2DErrorRecreateTarget = unchecked((int)0x8899000C);

        /// <summary>
        /// Message identifiers used as PeekMessage range bounds in OnKey to take already queued
        /// character messages off the queue once a key-down has been handled.
        /// </summary>
        private const uint WM_CHAR = 0x0102;
        private const uint WM_SYSCHAR = 0x0106;
        private const uint WM_IME_STARTCOMPOSITION = 0x010D;
        private const uint WM_IME_CHAR = 0x0286;
        private const uint PM_REMOVE = 1;

        /// <summary>
        /// Set through Window, whose setter also hooks the form's Deactivate event.
        /// </summary>
        private HostForm _window;
        /// <summary>
        /// Read only by ExcludeScrollBars, which subtracts the system scroll bar size from each
        /// dimension whose flag is set.
        /// </summary>
        private bool _hasVerticalScrollBar;
        private bool _hasHorizontalScrollBar;
        /// <summary>
        /// Composited in Render beneath the child nodes and exposed as Widgets.
        /// </summary>
        private readonly List<AnnotationNode> _annotationNodes;
        /// <summary>
        /// Top-level child nodes; AddChild and RemoveChild keep each child's parent link in step
        /// with membership in this list.
        /// </summary>
        private readonly List<ChildNode> _children;
        private static readonly WindowFactory _windowFactory;
        private bool _supportTransparency;
        /// <summary>
        /// Backing stores for the MouseLeave and KeyDown events; RaiseKeyDown fires the KeyDown
        /// one.
        /// </summary>
        private readonly WeakEventSource<EventArgs> _mouseLeave;
        private readonly WeakEventSource<AxKeyEventArgs> _keyDown;
        private static Random _random = new Random();
        /// <summary>
        /// Counts consecutive render failures other than a lost target; each successful Render
        /// resets it, and at ten RenderSafely stops rethrowing and exits the application.
        /// </summary>
        private int consecutiveErrorCount;
        /// <summary>
        /// Scroll accumulated by ScrollBy since the last completed Render, which sets it back to
        /// zero.
        /// </summary>
        private AxPoint _scrollOffsetDelta;
        /// <summary>
        /// Set for the duration of OnPaint so a nested paint message returns without rendering.
        /// </summary>
        private bool _isPainting;
        /// <summary>
        /// Incremented on every SaveBitmap call so each dump in a process gets its own file name.
        /// </summary>
        private static int _dumpFileIndex;
        /// <summary>
        /// True when the last button-down was accepted by a child node's OnMouseDown; moves are
        /// then also forwarded to _pressedNode, and the button-up calls its OnMouseUp in place of
        /// dispatching OnPointerReleased.
        /// </summary>
        private bool _isNodePressed;
        private ChildNode _pressedNode;
        /// <summary>
        /// Holds the pointer args of the last button-down, double-click or move with a button held;
        /// cleared on button-up.
        /// </summary>
        private PointerEventArgs _lastPointerArgs;
        /// <summary>
        /// Zoom gesture state: _zoomCenter is fixed in client coordinates on the first zoom
        /// message, and _lastGestureArgument holds the previous zoom argument so HandleGesture can
        /// compute deltas.
        /// </summary>
        private bool _isZooming;
        private long _lastGestureArgument;
        private AxPoint _zoomCenter;

        /// <summary>
        /// Only managed state is set up here; the native window, swap chain and device context come
        /// from Create, which builds the view through this constructor.
        /// </summary>
        public ControlsView()
        {
            BackgroundColor = global::hOX.TOf.Uqam().PrimaryBackgroundColor;
            _annotationNodes = new List<AnnotationNode>();
            _children = new List<ChildNode>();
            _mouseLeave = new WeakEventSource<EventArgs>();
            _keyDown = new WeakEventSource<AxKeyEventArgs>();
        }

        /// <summary>
        /// The view is the root of its node tree, so Root returns itself, Parent is null, and hit
        /// testing and dispatch start from it.
        /// </summary>
        public ControlsView Root => this;

        public IViewNode Parent => null;

        /// <summary>
        /// The setter adds a Deactivate handler on every assignment, and it needs a non-null form
        /// because it subscribes to the form's event directly; deactivation drops capture through
        /// ReleaseCapture.
        /// </summary>
        public HostForm Window
        {
            get { return _window; }
            set
            {
                _window = value;
                _window.Deactivate += OnWindowDeactivate;
            }
        }

        /// <summary>
        /// Grown on demand by EnsureBackBuffer and disposed on Dispose and when a lost device is
        /// rebuilt.
        /// </summary>
        private Bitmap1 BackBuffer { get; set; }

        public AxColor BackgroundColor { get; set; }

        public IEnumerable<WidgetBase> Widgets => _annotationNodes;

        /// <summary>
        /// SwapChain and DxContext are created together in CreateRenderTarget and set to null in
        /// Dispose.
        /// </summary>
        public DxSwapChain SwapChain { get; private set; }

        public DirectXDeviceContext DxContext { get; private set; }

        public event EventHandler MouseLeave
        {
            add { _mouseLeave.Add(value, true); }
            remove { _mouseLeave.Remove(value); }
        }

        public event EventHandler<AxKeyEventArgs> KeyDown
        {
            add { _keyDown.Add(value, true); }
            remove { _keyDown.Remove(value); }
        }

        private void RaiseKeyDown(AxKeyEventArgs args)
        {
            _keyDown.Raise(this, args);
        }

        /// <summary>
        /// Queried from the platform on every read and not cached.
        /// </summary>
        private static double ScrollBarSize => PlatformServices.Information.GetScrollBarSize();

        /// <summary>
        /// parent must be a HostForm, because it is cast to Control for its handle and then to
        /// HostForm for Window. The steps run in a fixed order. The native window exists before any
        /// bounds are applied, and the device objects are then sized from the resulting client
        /// rect. Drag-drop registration comes last. A nonzero result from RegisterDragDrop throws.
        /// </summary>
        public static ControlsView Create(object parent, bool supportTransparency, AxRect? rect = null)
        {
            IWindowClass windowClass = new ChildWindowClass();
            // WS_EX_NOREDIRECTIONBITMAP gives the window no GDI redirection surface, so what
            // appears on screen comes from the DirectX swap chain.
            var view = _windowFactory.CreateWindow<ControlsView>(() => new ControlsView(), null,
                User32.WindowStyles.WS_CHILD | User32.WindowStyles.WS_VISIBLE,
                User32.WindowExStyles.WS_EX_NOREDIRECTIONBITMAP,
                null, null, null, null,
                ((System.Windows.Forms.Control)parent).Handle,
                null, null, windowClass);
            if (rect.HasValue)
            {
                view.SetBounds(Conversions.ToNativeRect(rect.Value));
            }

            view.Window = (HostForm)parent;
            var size = view.ClientRect.Size;
            view.CreateRenderTarget(size, supportTransparency);
            if (Ole32.RegisterDragDrop(view.Handle, view) != 0)
            {
                throw new Exception("RegisterDragDrop failed.");
            }

            return view;
        }

        /// <summary>
        /// Stores the transparency flag so RenderSafely can rebuild with the same setting after a
        /// lost target; the device context is created from the swap chain, so the swap chain is
        /// built first.
        /// </summary>
        public void CreateRenderTarget(NativeSize size, bool supportTransparency)
        {
            _supportTransparency = supportTransparency;
            SwapChain = new DxSwapChain();
            SwapChain.Create(Handle, size, supportTransparency);
            DxContext = new DirectXDeviceContext();
            DxContext.Create(Handle, SwapChain, size);
        }

        private void OnWindowDeactivate(object sender, EventArgs e)
        {
            ReleaseCapture();
        }

        /// <summary>
        /// Releases the back buffer, device context and swap chain, revokes drop registration and
        /// unparents children; RevokeDragDrop still needs Handle, so all of this runs before
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            BackBuffer?.Dispose();
            BackBuffer = null;
            DxContext.Dispose();
            DxContext = null;
            SwapChain.Dispose();
            SwapChain = null;
            Ole32.RevokeDragDrop(Handle);
            DetachChildren();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Example: a 500 by 300 size with only the vertical flag set and a scroll bar size of 17
        /// returns 483 by 300.
        /// </summary>
        private AxSize ExcludeScrollBars(AxSize size)
        {
            if (_hasVerticalScrollBar)
            {
                size.Width = size.Width - ScrollBarSize;
            }

            if (_hasHorizontalScrollBar)
            {
                size.Height = size.Height - ScrollBarSize;
            }

            return size;
        }

        public bool Visible
        {
            get { return IsWindowVisible(); }
            set
            {
                // The getter asks the native window whether it is visible, and the setter shows or
                // hides it.
                NativeMethods.ShowWindow(Handle, value ? User32.ShowWindowCommands.Show : User32.ShowWindowCommands.Hide);
            }
        }

        public DrawingContext CreateDrawingContext(LineHeightOptions options)
        {
            // Wraps the current Direct2D context with null where Render passes its dirty rects and
            // bounds.
            return new DxWalkthroughContext(DxContext.Context, options, null, null, false, false);
        }

        /// <summary>
        /// Three random bytes become red, green and blue, and the alpha is the given opacity, 60 of
        /// 255 by default.
        /// </summary>
        public static AxColor CreateRandomColor(byte opacity = 60)
        {
            byte[] random = new byte[3];
            _random.NextBytes(random);

            return AxColor.FromArgb(opacity, random[0], random[1], random[2]);
        }

        /// <summary>
        /// Every read makes a new brush with a new random color.
        /// </summary>
        public IAxBrush RandomBrush => new AxSolidBrush(CreateRandomColor(60));

        public AxSize Size
        {
            get => Conversions.ToSize(ClientSize);
            set => ClientSize = Conversions.ToNativeSize(value);
        }

        /// <summary>
        /// Rect always has its origin at zero and the client size; setting it moves and resizes the
        /// window through SetBounds.
        /// </summary>
        public AxRect Rect
        {
            get => new AxRect(AxPoint.Zero, Size);
            set => SetBounds(Conversions.ToNativeRect(value));
        }

        public NodeHost Host { get; set; }

        /// <summary>
        /// Duplicates are allowed and nothing is invalidated, so a repaint has to be requested
        /// separately; RemoveAnnotationNode drops only the first match.
        /// </summary>
        public void AddAnnotationNode(AnnotationNode node)
        {
            _annotationNodes.Add(node);
        }

        public void RemoveAnnotationNode(AnnotationNode node)
        {
            _annotationNodes.Remove(node);
        }

        public IEnumerable<ChildNode> Children => _children;

        /// <summary>
        /// HitTest and Dispatch try children in list order and stop at the first hit, while Render
        /// paints later children over earlier ones, so where siblings overlap the earlier one wins
        /// the hit even though the later one is drawn on top.
        /// </summary>
        public void AddChild(ChildNode child)
        {
            _children.Add(child);
            child.SetParent(this);
        }

        public void RemoveChild(ChildNode child)
        {
            _children.Remove(child);
            child.SetParent(null);
        }

        /// <summary>
        /// Clears each parent link before emptying the list, so no child keeps pointing at a
        /// disposed view.
        /// </summary>
        private void DetachChildren()
        {
            foreach (var child in _children)
            {
                child.SetParent(null);
            }

            _children.Clear();
        }

        /// <summary>
        /// Marks the given area, or the whole client area when no rect is given, for a later paint
        /// handled by OnPaint; nothing is rendered here.
        /// </summary>
        public void Invalidate(AxRect? rect = null)
        {
            if (rect.HasValue)
            {
                var nativeRect = Conversions.ToNativeRect(rect.Value);
                InvalidateNative(ref nativeRect, false);
                return;
            }

            InvalidateNative(false);
        }

        /// <summary>
        /// Reuses the current buffer when it already covers the request in both dimensions.
        /// Otherwise it disposes the old one and allocates a larger one, so bitmaps returned by
        /// earlier calls must not be used afterwards.
        /// </summary>
        public Bitmap1 EnsureBackBuffer(AxSize size)
        {
            var backBuffer = BackBuffer;
            if (backBuffer != null && backBuffer.Size.Width >= size.Width && backBuffer.Size.Height >= size.Height)
            {
                return backBuffer;
            }

            var currentSize = backBuffer != null ? Conversions.ToSize(backBuffer.Size) : AxSize.Empty;
            BackBuffer?.Dispose();

            // Each dimension gets a 10 percent margin and never shrinks. Example: an existing 400
            // by 300 buffer and a request of 500 by 200 give max(400, 550) by max(300, 220), that
            // is 550 by 300.
            var newSize = new AxSize(Math.Max(currentSize.Width, size.Width * 1.1), Math.Max(currentSize.Height, size.Height * 1.1));
            var newBuffer = new Bitmap1(DxContext.Context, Conversions.ToSize2(newSize), Conversions.BackBufferProperties);
            BackBuffer = newBuffer;

            return newBuffer;
        }

        /// <summary>
        /// Adds the delta to both the offset and the pending delta. It renders right away unless
        /// render is false, and in every case invalidates the whole window so a paint follows.
        /// </summary>
        public void ScrollBy(double dx, double dy, bool render = true)
        {
            var delta = new AxPoint(dx, dy);
            _scrollOffsetDelta = _scrollOffsetDelta + delta;
            ScrollOffset = ScrollOffset + delta;
            var dirtyRects = new List<AxRect>();
            if (render)
            {
                RenderSafely(dirtyRects);
            }

            InvalidateNative(false);
        }

        /// <summary>
        /// Render targets are resized before the host redoes layout and invalidates, so the next
        /// draw uses buffers of the new size.
        /// </summary>
        protected internal override void OnSize(ref SizeMessage message)
        {
            ResizeRenderTargets();
            Host?.UpdateLayout();
            Host?.Invalidate();
            base.OnSize(ref message);
        }

        /// <summary>
        /// Returns early until CreateRenderTarget has run. DXGI cannot resize swap chain buffers
        /// while references to them remain, so the context's target is released first and recreated
        /// afterwards. Annotation nodes then drop their bitmaps and children are told the host
        /// resized.
        /// </summary>
        private void ResizeRenderTargets()
        {
            if (DxContext == null)
            {
                return;
            }

            var size = ClientSize;
            DxContext.ReleaseTarget();
            SwapChain.Resize(size.Width, size.Height);
            DxContext.CreateTarget(size.Width, size.Height);
            _annotationNodes.ForEach(node => node.ReleaseBitmap());
            foreach (var child in _children)
            {
                child.OnHostResized();
            }
        }

        /// <summary>
        /// Prefers the parent form's DPI. Without a form it asks Windows for this window's DPI, and
        /// it falls back to 96, the 100 percent scale, when that call returns zero.
        /// </summary>
        public int Dpi
        {
            get
            {
                if (Window != null)
                {
                    return Window.GetDpi();
                }

                var dpi = NativeMethods.GetDpiForWindow(Handle);
                if (dpi != 0)
                {
                    return dpi;
                }

                return 96;
            }
        }

        /// <summary>
        /// Pre-order walk: the node updates itself, then its widgets, then each child subtree, so a
        /// parent is current before its children.
        /// </summary>
        private void Update(ChildNode con)
        {
            con.Update();
            foreach (var widget in con.Widgets)
            {
                widget.Update();
            }

            foreach (var child in con.Children)
            {
                Update(child);
            }
        }

        /// <summary>
        /// Skips invisible nodes and draws each widget's bitmap at the node's absolute location,
        /// computed by adding the node's rect location to the parent's, and copies only the part
        /// inside dirtyRect.
        /// </summary>
        private void Paint(ChildNode con, AxPoint parentLocation, AxRect dirtyRect)
        {
            if (!con.Visible)
            {
                return;
            }

            var selfLocation = parentLocation + con.Rect.Location;
            foreach (var widget in con.Widgets)
            {
                if (widget.Bitmap != null)
                {
                    // sourceRect is in the bitmap's own coordinates: the on-screen bitmap rect
                    // clipped to dirtyRect, shifted back by selfLocation. Example: selfLocation
                    // (100, 50), bitmap 200 by 100 and dirtyRect (150, 0, 400, 400) clip to (150,
                    // 50, 150, 100), giving sourceRect (50, 0, 150, 100); an empty clip skips the
                    // widget.
                    var sourceRect = new AxRect(selfLocation, widget.BitmapSize).Intersection(dirtyRect) - selfLocation;
                    if (sourceRect.Width <= 0d || sourceRect.Height <= 0d)
                    {
                        continue;
                    }

                    // The destination is placed at the rounded absolute location, with halves
                    // rounded away from zero, so copies land on whole-unit positions.
                    var targetRect = sourceRect + selfLocation.Round(0, MidpointRounding.AwayFromZero);
                    // A zoom within 1e-5 of 1 draws unscaled. Below 1 the destination shrinks by
                    // the zoom and moves toward ZoomOrigin times the node's view scale, so zoom
                    // 0.5 on a 200-wide target gives 100 wide, offset by half the scaled origin.
                    // Above 1 the source shrinks instead, so a smaller part of the bitmap fills
                    // the same target.
                    if (!DoubleUtil.AreClose(widget.Zoom, 1d, 1e-05))
                    {
                        if (widget.Zoom < 1d)
                        {
                            targetRect.Location = targetRect.Location + widget.ZoomOrigin * ViewScale.Scale(con) * (1d - widget.Zoom);
                            targetRect.Size = targetRect.Size * widget.Zoom;
                        }
                        else
                        {
                            sourceRect.Location = widget.ZoomOrigin * ViewScale.Scale(con) * (1d - 1d / widget.Zoom);
                            sourceRect.Size = sourceRect.Size / widget.Zoom;
                        }
                    }

                    DxContext.Context.DrawBitmap(widget.Bitmap, Conversions.ToRawRectangleF(targetRect), 1f,
                        BitmapInterpolationMode.Linear, Conversions.ToRawRectangleF(sourceRect));
                }

                foreach (var child in con.Children)
                {
                    // The dirty area passed down is narrowed to this node's absolute rect, so
                    // descendants are clipped to it.
                    Paint(child, selfLocation, dirtyRect.Intersection(con.Rect + parentLocation));
                }
            }
        }

        /// <summary>
        /// A lost Direct2D target is recovered by disposing the bitmap, device context and swap
        /// chain and rebuilding them at the current size with the stored transparency flag. Shared
        /// resources are then recreated and nodes reset, and the frame is not redrawn in this call.
        /// Any other error is rethrown the first nine times in a row; the tenth is logged with its
        /// stack trace, reported in a message box and ends the application.
        /// </summary>
        private void RenderSafely(List<AxRect> dirtyRects)
        {
            try
            {
                Render(dirtyRects);
                consecutiveErrorCount = 0;
            }
            catch (Exception ex)
            {
                if (ex.HResult == D2DErrorRecreateTarget)
                {
                    BackBuffer?.Dispose();
                    BackBuffer = null;
                    DxContext.Dispose();
                    SwapChain.Dispose();
                    CreateRenderTarget(Conversions.ToNativeSize(Size), _supportTransparency);
                    DxSharedResources.Recreate();
                    Reset();
                }
                else
                {
                    consecutiveErrorCount += 1;
                    if (consecutiveErrorCount < 10)
                    {
                        throw;
                    }

                    AppTrace.Error(string.Concat("<<<StackTrace>>>", ex.StackTrace));
                    PlatformServices.GetInstance().ShowMessageBox(
                        Localizer.Translate(string.Concat(
                            "当前设备没有足够的显卡资源，请尝试关闭Axure Demo、重启电脑或更换电脑来运行当前Prototype。如无帮助请将以下文件发送给graphics@vendor.example和support@vendor.example:\r\n",
                            AppTrace.GetLogFileName())),
                        Localizer.Translate("Quaratia Rp"),
                        AxMessageBoxButtons.OK, AxMessageBoxIcon.Exclamation);
                    System.Windows.Forms.Application.Exit();
                }
            }
        }

        /// <summary>
        /// Called by RenderSafely after the device objects are rebuilt; it resets annotation
        /// widgets and top-level children only, leaving deeper nodes to their parents.
        /// </summary>
        public void Reset()
        {
            foreach (var widget in Widgets)
            {
                widget.Reset();
            }

            foreach (var child in Children)
            {
                child.Reset();
            }
        }

        /// <summary>
        /// Draws one frame in a fixed order so each layer covers the one before. First it updates
        /// the whole child tree and clears to BackgroundColor. It then composites annotation
        /// bitmaps, paints each top-level child followed by its children's overlays, and finally
        /// paints popups. The dirty rects reach only the drawing context and popups, while child
        /// painting uses the full Rect.
        /// </summary>
        private void Render(List<AxRect> dirtyRects)
        {
            Conversions.ToRect(ClientRect);
            using (DxDebug.StartEvent(DxEvent.DrawingControlRender, null))
            using (Conversions.BeginDrawScope(DxContext.Context))
            using (var context = new DxWalkthroughContext(DxContext.Context, LineHeightOptions.Default, dirtyRects, Rect, false, false))
            using (DrawingScope.Push(context, default(AxPoint), double.NaN, double.NaN))
            {
                foreach (var child in _children)
                {
                    Update(child);
                }

                using (DxDebug.StartEvent(DxEvent.DrawingControlBackground, null))
                {
                    context.Clear(BackgroundColor);
                }

                foreach (var node in _annotationNodes)
                {
                    using (DxDebug.StartEvent(DxEvent.PaintNodeComposite, node.Annotation.Name))
                    {
                        if (node.Bitmap != null)
                        {
                            DxContext.Context.DrawBitmap(node.Bitmap, 1f, BitmapInterpolationMode.Linear);
                        }
                    }
                }

                foreach (var con in _children)
                {
                    Paint(con, AxPoint.Zero, Rect);
                    foreach (var child in con.Children)
                    {
                        child.PaintOverlay(context);
                    }
                }

                foreach (var popup in GetPopups())
                {
                    // Only popups that are PopupHostNode are painted.
                    if (popup is PopupHostNode popupHost)
                    {
                        popupHost.PaintPopUp(context, dirtyRects);
                    }
                }
            }

            // Present runs after the draw scopes are disposed; a sync interval of 0 presents
            // without waiting for vertical blank.
            if (SwapChain.NativeSwapChain != null)
            {
                SwapChain.NativeSwapChain.Present(0, SharpDX.DXGI.PresentFlags.None);
            }

            // Reached only when drawing did not throw, so after a failure the pending scroll delta
            // carries over to the next frame.
            _scrollOffsetDelta = AxPoint.Zero;
        }

        /// <summary>
        /// Renders immediately with an empty dirty list, outside the WM_PAINT cycle.
        /// </summary>
        public void Update()
        {
            RenderSafely(new List<AxRect>());
        }

        public AxPoint ScrollOffset { get; private set; }

        /// <summary>
        /// The returned disposable clears _isPainting when disposed, so the using block in OnPaint
        /// resets the flag even when rendering throws.
        /// </summary>
        private IDisposable BeginPaintScope()
        {
            _isPainting = true;

            return new ActionDisposable(EndPaintScope, null);
        }

        private void EndPaintScope()
        {
            _isPainting = false;
        }

        /// <summary>
        /// Reads the update region into a list of dirty rects and deletes the temporary GDI region
        /// right away. It renders only when GetUpdateRect reports a non-empty update area, and
        /// passes false for the erase argument so no background erase is requested. A nested call
        /// returns before reaching base.OnPaint.
        /// </summary>
        protected internal override void OnPaint(ref PaintMessage message)
        {
            if (_isPainting)
            {
                return;
            }

            using (BeginPaintScope())
            {
                // GetUpdateRgn fills an existing region, so an empty one is created first.
                var region = Gdi32.CreateRectRgn(0, 0, 0, 0);
                NativeMethods.GetUpdateRgn(Handle, region, false);
                var dirtyRects = RegionHelper.GetRects(region).Select(x => Conversions.ToRect(x)).ToList();
                Gdi32.DeleteObject(region);
                if (NativeMethods.GetUpdateRect(Handle, out _, false))
                {
                    RenderSafely(dirtyRects);
                }
            }

            base.OnPaint(ref message);
        }

        /// <summary>
        /// Encodes a Direct2D bitmap as PNG into a numbered file in a fixed folder, creating the
        /// folder if needed. bitmap must be a Direct2D Bitmap and device a Direct2D Device, or the
        /// casts throw. The frame is written at 96 DPI in premultiplied BGRA at the bitmap's pixel
        /// size, and is committed before the encoder, as WIC requires.
        /// </summary>
        public static void SaveBitmap(object bitmap, object device)
        {
            if (!Directory.Exists("C:\\dx_dump"))
            {
                Directory.CreateDirectory("C:\\dx_dump");
            }

            var fileStream = File.Create(string.Format("C:\\dx_dump\\dx_dump_{0}.png", _dumpFileIndex++));
            using (fileStream)
            using (var imagingFactory = DxFactories.GetInstance().WicFactory.QueryInterface<ImagingFactory2>())
            using (var bitmapEncoder = new BitmapEncoder(imagingFactory, Conversions.GetWicEncoderGuid(AxImageFormat.Png, true)))
            {
                bitmapEncoder.Initialize(fileStream);

                using (var encodeFrame = new BitmapFrameEncode(bitmapEncoder))
                {
                    encodeFrame.Initialize();
                    var sourceBitmap = (SharpDX.Direct2D1.Bitmap)bitmap;
                    using (var imageEncoder = new ImageEncoder(imagingFactory, (SharpDX.Direct2D1.Device)device))
                    {
                        var parameters = new ImageParameters(Conversions.PremultipliedBgraFormat, 96f, 96f, 0f, 0f,
                            sourceBitmap.PixelSize.Width, sourceBitmap.PixelSize.Height);
                        imageEncoder.WriteFrame((SharpDX.Direct2D1.Image)bitmap, encodeFrame, ref parameters);
                    }

                    encodeFrame.Commit();
                    bitmapEncoder.Commit();
                }
            }
        }

        /// <summary>
        /// point arrives in the parent's coordinates and is made relative to this node before its
        /// children are tried. Children are tried in list order and the first non-null result wins.
        /// If no child contains the point the node itself is the hit, and null means the point is
        /// outside. Unlike Dispatch, invisible nodes are not skipped.
        /// </summary>
        private IViewNode HitTest(IViewNode node, AxPoint point)
        {
            var rect = node.Rect;
            if (!rect.Contains(point))
            {
                return null;
            }

            point = point - rect.Location;
            foreach (var child in node.Children)
            {
                var hit = HitTest(child, point);
                if (hit != null)
                {
                    return hit;
                }
            }

            return node;
        }

        /// <summary>
        /// Walks down like HitTest but skips invisible nodes. args is made node-relative only
        /// inside the WithLocation scope. The action runs only at the deepest visible node
        /// containing the point, scaled by the inverse view scale, and nothing runs if that node
        /// has no Host. Returning true once the point is inside stops later siblings from being
        /// tried.
        /// </summary>
        private bool Dispatch(IViewNode node, Action<NodeHost, PointerEventArgs> action, PointerEventArgs args)
        {
            if (!node.Visible)
            {
                return false;
            }

            if (!node.Rect.Contains(args.Location))
            {
                return false;
            }

            using (args.WithLocation(args.Location - node.Rect.Location))
            {
                // Children are copied first, so a handler that adds or removes children does not
                // disturb the loop.
                foreach (var child in node.Children.ToList())
                {
                    if (Dispatch(child, action, args))
                    {
                        return true;
                    }
                }

                if (node.Host != null)
                {
                    using (args.WithScale(1d / ViewScale.Scale(this)))
                    {
                        action(node.Host, args);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Pre-order over every node, visible or not, calling the action on each node that has a
        /// Host.
        /// </summary>
        private void Broadcast(IViewNode node, Action<NodeHost> action)
        {
            if (node.Host != null)
            {
                action(node.Host);
            }

            foreach (var child in node.Children)
            {
                Broadcast(child, action);
            }
        }

        /// <summary>
        /// While a node holds capture, every pointer event goes to it alone, shifted into its
        /// coordinates through GetAbsoluteLocation, whether or not the pointer is over it;
        /// otherwise dispatch hit-tests from the root.
        /// </summary>
        private void DispatchPointer(Action<NodeHost, PointerEventArgs> action, PointerEventArgs args)
        {
            if (CapturedNode != null)
            {
                using (args.WithLocation(args.Location - CapturedNode.GetAbsoluteLocation()))
                using (args.WithScale(1d / ViewScale.Scale(this)))
                {
                    action(CapturedNode.Host, args);
                }

                return;
            }

            Dispatch(this, action, args);
        }

        /// <summary>
        /// Under capture only the captured node's host is called; otherwise every host in the tree
        /// is.
        /// </summary>
        protected void BroadcastToHosts(Action<NodeHost> action)
        {
            if (CapturedNode != null)
            {
                action(CapturedNode.Host);
                return;
            }

            Broadcast(this, action);
        }

        /// <summary>
        /// Remembers whichever ChildNode is hit, even when it declines the press, and returns
        /// whether its OnMouseDown accepted it; hitting the root or any other node type leaves the
        /// field null.
        /// </summary>
        private bool TryPressNode(AxPoint point)
        {
            var node = HitTest(this, point);
            _pressedNode = node as ChildNode;
            var pressedNode = _pressedNode;
            if (pressedNode == null)
            {
                return false;
            }

            return pressedNode.OnMouseDown(point);
        }

        /// <summary>
        /// Sends OnMouseUp to the remembered node, if any, and forgets it.
        /// </summary>
        private void ReleasePressedNode()
        {
            _pressedNode?.OnMouseUp();
            _pressedNode = null;
        }

        /// <summary>
        /// Dispatches a press and then a double-tap through Dispatch directly, so this path ignores
        /// capture and the pressed-node handling used for single clicks.
        /// </summary>
        protected internal override void OnMouseDoubleClick(ref MouseDoubleClickMessage message)
        {
            var args = Conversions.ToPointerEventArgs(message, 1f, default(AxPoint));
            _lastPointerArgs = args;
            Dispatch(this, (host, e) => host.OnPointerPressed(e), args);
            Dispatch(this, (host, e) => host.OnDoubleTapped(e), args);
            base.OnMouseDoubleClick(ref message);
        }

        /// <summary>
        /// On button-down, a child node that accepts the press takes it and no OnPointerPressed is
        /// dispatched. On button-up, the flag set by the matching down decides whether that node
        /// gets OnMouseUp or OnPointerReleased is dispatched, and the flag is then cleared.
        /// </summary>
        protected internal override void OnMouseButton(ref MouseButtonMessage message)
        {
            var args = Conversions.ToPointerEventArgs(message, 1f, default(AxPoint));
            if (message.IsButtonDown())
            {
                _isNodePressed = TryPressNode(args.Location);
                _lastPointerArgs = args;
                if (!_isNodePressed)
                {
                    DispatchPointer((host, e) => host.OnPointerPressed(e), args);
                }
            }
            else
            {
                _lastPointerArgs = null;
                if (_isNodePressed)
                {
                    ReleasePressedNode();
                }
                else
                {
                    DispatchPointer((host, e) => host.OnPointerReleased(e), args);
                }

                _isNodePressed = false;
            }

            base.OnMouseButton(ref message);
        }

        private bool IsTrackingMouse { get; set; }

        private IViewNode HoveredNode { get; set; }

        /// <summary>
        /// Every move gives OnHover to a ChildNode under the point. Exit and enter calls are made
        /// only when the hit node changes, with the old host exiting before the new one enters.
        /// </summary>
        private void UpdateHoveredNode(AxPoint point)
        {
            var node = HitTest(this, point);
            if (node is ChildNode child)
            {
                child.OnHover(point);
            }

            if (node == HoveredNode || HoveredNode == this)
            {
                return;
            }

            HoveredNode?.Host?.OnPointerExited();
            HoveredNode = node;
            HoveredNode?.Host?.OnPointerEntered();
        }

        private void ClearHoveredNode()
        {
            HoveredNode?.Host?.OnPointerExited();
            HoveredNode = null;
        }

        /// <summary>
        /// Windows sends one WM_MOUSELEAVE per TrackMouseEvent request, so tracking is re-armed on
        /// the first move after each leave; OnMouseLeave clears IsTrackingMouse.
        /// </summary>
        protected internal override void OnMouseMove(ref MouseMoveMessage message)
        {
            if (!IsTrackingMouse)
            {
                var trackInfo = default(TrackMouseEventInfo);
                trackInfo.Size = 24u;
                trackInfo.Flags = User32.TrackMouseEventFlags.TME_LEAVE;
                trackInfo.TrackWindow = Handle;
                NativeMethods.TrackMouseEvent(ref trackInfo);
                IsTrackingMouse = true;
            }

            UpdateHoveredNode(Conversions.ToPoint(message.Point));
            if (_isNodePressed)
            {
                // The pressed node gets client coordinates, the same space TryPressNode used for
                // the press.
                _pressedNode.OnMouseMove(Conversions.ToPoint(message.Point));
            }

            var args = Conversions.ToPointerEventArgs(message, 1f, default(AxPoint));
            if (message.IsButtonPressed())
            {
                _lastPointerArgs = args;
            }

            // Moves are dispatched to hosts even while a child node holds the press.
            DispatchPointer((host, e) => host.OnPointerMoved(e), args);
            base.OnMouseMove(ref message);
        }

        protected internal override void OnMouseWheel(ref MouseWheelMessage message)
        {
            // Wheel messages carry screen coordinates, so the point is converted to client space
            // before dispatch.
            var location = PointToClient(Conversions.ToPoint(message.Point));
            DispatchPointer((host, e) => host.OnPointerWheelChanged(e), Conversions.ToPointerEventArgs(message, location, 1f));
            base.OnMouseWheel(ref message);
        }

        /// <summary>
        /// Clears tracking so the next move re-arms it, ends the hover, and tells every host, or
        /// only the captured one, that the pointer left the window.
        /// </summary>
        protected internal override void OnMouseLeave(ref MouseLeaveMessage message)
        {
            IsTrackingMouse = false;
            ClearHoveredNode();
            BroadcastToHosts(host => host.OnPointerLeftWindow());
            base.OnMouseLeave(ref message);
        }

        /// <summary>
        /// Converts through a zero-size native rect and keeps its top-left corner; PointToClient
        /// does the reverse.
        /// </summary>
        public AxPoint PointToScreen(AxPoint point)
        {
            var rect = Conversions.ToNativeRect(new AxRect(point, AxSize.Empty));
            var screenRect = ClientToScreen(ref rect);

            return new AxPoint(screenRect.Left, screenRect.Top);
        }

        public AxPoint PointToClient(AxPoint point)
        {
            var rect = Conversions.ToNativeRect(new AxRect(point, new AxSize(0d, 0d)));
            var clientRect = ScreenToClient(ref rect);

            return new AxPoint(clientRect.Left, clientRect.Top);
        }

        /// <summary>
        /// GID_BEGIN resets the stored argument so the first zoom message of a gesture yields a
        /// zero delta; only zoom and end messages go on to HandleGesture.
        /// </summary>
        protected internal override void OnGesture(ref GestureMessage message)
        {
            var gesture = default(GestureInfo);
            message.GetGestureInfo(ref gesture);
            if (gesture.Id == User32.GestureId.GID_BEGIN)
            {
                _lastGestureArgument = 0L;
                return;
            }

            if (gesture.Id == User32.GestureId.GID_END || gesture.Id == User32.GestureId.GID_ZOOM)
            {
                HandleGesture(gesture);
            }
        }

        private void HandleGesture(GestureInfo gesture)
        {
            PointerEventArgs args;
            if (gesture.Id == User32.GestureId.GID_ZOOM)
            {
                if (!_isZooming)
                {
                    _isZooming = true;
                    _zoomCenter = PointToClient(new AxPoint(gesture.Location.X, gesture.Location.Y));
                }

                // The zoom argument is the distance between the touch points, and the delta is its
                // change since the previous message divided by 1000. Example: 4000 after 3500
                // gives 0.5.
                var delta = _lastGestureArgument == 0L ? 0d : (gesture.Arguments - _lastGestureArgument) / 1000d;
                _lastGestureArgument = gesture.Arguments;
                args = Conversions.ToPointerEventArgs(gesture, _zoomCenter, delta, false);
            }
            else
            {
                // The end message is dispatched with a zero delta and true for the last argument,
                // at the same center as the zoom messages.
                args = Conversions.ToPointerEventArgs(gesture, _zoomCenter, 0d, true);
            }

            DispatchPointer((host, e) => host.OnZoom(e), args);
        }

        private DragData DragData { get; set; }

        private IViewNode DragOverNode { get; set; }

        /// <summary>
        /// Takes a screen point and hit-tests in client space. When the node changes, the previous
        /// node's host gets OnDragLeave, while the new node gets no enter call, only the later
        /// DragOver or Drop.
        /// </summary>
        private void UpdateDragOverNode(AxPoint screenPoint)
        {
            var point = PointToClient(screenPoint);
            var node = HitTest(this, point);
            if (node == DragOverNode)
            {
                return;
            }

            var previousNode = DragOverNode;
            if (previousNode != null)
            {
                previousNode.Host.OnDragLeave();
            }

            DragOverNode = node;
        }

        /// <summary>
        /// Each IDropTarget method swallows exceptions and returns 0, S_OK, so no managed exception
        /// crosses into OLE; DragEnter leaves effect unchanged.
        /// </summary>
        uint IDropTarget.DragEnter(System.Runtime.InteropServices.ComTypes.IDataObject data, int keyState, PointL point, ref int effect)
        {
            try
            {
                // Cleared first so UpdateDragOverNode sends no leave call to a node left over from
                // an earlier drag.
                DragOverNode = null;
                var location = Conversions.ToPoint(point);
                UpdateDragOverNode(location);
                DragData = Conversions.ToDragData(data);
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        uint IDropTarget.DragOver(int keyState, PointL point, ref int effect)
        {
            try
            {
                var location = Conversions.ToPoint(point);
                UpdateDragOverNode(location);
                // The effect the host leaves in args.Effect is written back through the ref
                // parameter for OLE to use.
                var args = new AxDragEventArgs(DragData, (AxDragDropEffects)effect, AxDragDropEffects.None, location);
                DragOverNode?.Host.OnDragOver(args);
                effect = (int)args.Effect;
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        /// <summary>
        /// Forgets the drag data and sends OnDragLeave to the node under the drag before clearing
        /// it.
        /// </summary>
        uint IDropTarget.DragLeave()
        {
            try
            {
                DragData = null;
                DragOverNode?.Host.OnDragLeave();
                DragOverNode = null;
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        /// <summary>
        /// Uses the DragData stored by DragEnter together with a fresh hit test at the drop point.
        /// </summary>
        uint IDropTarget.Drop(object data, int keyState, PointL point, ref int effect)
        {
            try
            {
                var location = Conversions.ToPoint(point);
                UpdateDragOverNode(location);
                var args = new AxDragEventArgs(DragData, (AxDragDropEffects)effect, AxDragDropEffects.None, location);
                DragOverNode?.Host.OnDrop(args);
                effect = (int)args.Effect;
            }
            catch (Exception)
            {
            }

            return 0u;
        }

        /// <summary>
        /// Without a focused view node the key goes straight to the base handler. Otherwise
        /// key-downs go to the focused host first and raise KeyDown only when unhandled, while
        /// key-ups go to OnKeyUp. Base handling runs only for keys no one handled.
        /// </summary>
        protected internal override void OnKey(ref KeyMessage message)
        {
            var focused = FocusedElement as IViewNode;
            if (focused == null)
            {
                base.OnKey(ref message);
                return;
            }

            var args = Conversions.ToKeyEventArgs(message, true);
            if (message.IsKeyDown())
            {
                focused.Host?.OnKeyDown(args, null);
                if (!args.Handled)
                {
                    RaiseKeyDown(args);
                }
                else
                {
                    // Drop the character messages produced by the handled key.
                    NativeMessage pending;
                    // PeekMessage with PM_REMOVE takes one queued message of each type for this
                    // window, so a handled keystroke does not also arrive as text input.
                    NativeMethods.PeekMessage(out pending, Handle, WM_CHAR, WM_CHAR, PM_REMOVE);
                    NativeMethods.PeekMessage(out pending, Handle, WM_SYSCHAR, WM_SYSCHAR, PM_REMOVE);
                    NativeMethods.PeekMessage(out pending, Handle, WM_IME_CHAR, WM_IME_CHAR, PM_REMOVE);
                    if (message.ImeChar.HasValue)
                    {
                        // Start-composition is removed only when the key message carries an IME
                        // character.
                        NativeMethods.PeekMessage(out pending, Handle, WM_IME_STARTCOMPOSITION, WM_IME_STARTCOMPOSITION, PM_REMOVE);
                    }
                }
            }
            else
            {
                focused.Host?.OnKeyUp(args);
            }

            if (!args.Handled)
            {
                base.OnKey(ref message);
            }
        }

        /// <summary>
        /// Character messages that convert to text input go to the focused host; when there are no
        /// args or the input stays unhandled, the base handler runs.
        /// </summary>
        protected internal override void OnChar(ref CharMessage message)
        {
            var focused = FocusedElement as IViewNode;
            if (focused == null)
            {
                base.OnChar(ref message);
                return;
            }

            var args = Conversions.ToTextInputArgs(message);
            if (args != null)
            {
                focused.Host?.OnTextInput(args, null);
            }

            if (args == null || !args.Handled)
            {
                base.OnChar(ref message);
            }
        }

        public ChildNode CapturedNode { get; private set; }

        public IFocusable FocusedElement { get; private set; }

        /// <summary>
        /// Takes mouse capture for the window so pointer events keep arriving, and DispatchPointer
        /// then routes them all to node; ReleaseCapture undoes both.
        /// </summary>
        public void CaptureNode(ChildNode node)
        {
            SetCapture();
            CapturedNode = node;
        }

        /// <summary>
        /// Tells the captured node's host it lost capture before clearing it; also runs when the
        /// parent form is deactivated.
        /// </summary>
        public override void ReleaseCapture()
        {
            var capturedNode = CapturedNode;
            if (capturedNode != null)
            {
                capturedNode.Host.OnCaptureLost();
            }

            CapturedNode = null;
            base.ReleaseCapture();
        }

        /// <summary>
        /// Does nothing while the parent form is inactive. Native focus is taken before the
        /// same-element and CanLoseFocus checks, so the window gains keyboard focus even when the
        /// element stays the same. Passing null clears the focused element, and the view itself is
        /// never sent OnFocus.
        /// </summary>
        public void SetFocus(IFocusable element)
        {
            if (!Window.IsActiveWindow())
            {
                return;
            }

            FocusNative();
            if (FocusedElement == element)
            {
                return;
            }

            if (FocusedElement != null && !FocusedElement.CanLoseFocus())
            {
                return;
            }

            FocusedElement = element;
            if (FocusedElement != null && FocusedElement != this)
            {
                FocusedElement.OnFocus();
            }
        }

        /// <summary>
        /// As a focusable element the view does nothing on focus and always agrees to give focus
        /// up.
        /// </summary>
        public void OnFocus()
        {
        }

        public bool CanLoseFocus()
        {
            return true;
        }

        /// <summary>
        /// Makes the view the focused element, so OnKey and OnChar route input to its own Host.
        /// </summary>
        void IViewNode.Focus()
        {
            SetFocus(this);
        }

        nint IViewNode.NativeHandle => Handle;
    }
}
