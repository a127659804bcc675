using System;
using System.Collections.Generic;
using gxqi;
using Quaratia.Platform.RichTextServices;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using UxuM = global::Quaratia.SizeD;
using vxqL = global::Geometry.Vector2D;

namespace ox4y
{
    /// <summary>
    /// A windowless panel inside a drawing control (build C). It draws its host's content into a
    /// cached layer bitmap, holds the layers of the diagrams shown on it and child panels, and has
    /// two overlay scroll bars that scroll the host. Everything that needs the window goes through
    /// the root control, so a panel that is not attached to one draws nothing.
    /// </summary>
    public class jx4b : rxLf.IPanelRenderer, IDisposable
    {
        private readonly List<jx4b> children;

        private readonly List<Px4a.Qx4u> elements;

        private readonly ContentLayer contentLayer;

        private readonly Mx4Z.OverlayScrollBar horizontalScrollBar;

        private readonly Mx4Z.OverlayScrollBar verticalScrollBar;

        private Mx4Z.OverlayScrollBar activeScrollBar;

        private rxLf.IPanelRenderer parent;

        private cxLw.cxLn host;

        private Qxqy rect;

        private bool visible;

        private bool scrollBarsEnabled;

        private bool suppressScrollSync;

        private nxAg.NxAU content;

        private vxqL pendingOffset;

        private vxqL totalOffset;

        public jx4b()
        {
            VxDz.txDm.oWct5B();
            children = new List<jx4b>();
            elements = new List<Px4a.Qx4u>();
            visible = true;
            contentLayer = new ContentLayer(this);
            verticalScrollBar = new Mx4Z.OverlayScrollBar(this);
            horizontalScrollBar = new Mx4Z.OverlayScrollBar(this);
            norratra.HtN.Current.Svn5(new EventHandler(StylesManager_StylesChanged));
            verticalScrollBar.ValueChanged += VerticalScrollBar_Changed;
            horizontalScrollBar.ValueChanged += HorizontalScrollBar_Changed;
        }

        public cxLw.cxLn Host
        {
            get => host;
            set => host = value;
        }

        /// <summary>
        /// The drawing control at the top of the parent chain, or null while the panel is not
        /// attached to one.
        /// </summary>
        public uxLV.oxLP Root
        {
            get
            {
                rxLf.IPanelRenderer node = parent;
                while (node != null)
                {
                    if (node is uxLV.oxLP root)
                    {
                        return root;
                    }

                    node = node.GetParent();
                }

                return null;
            }
        }

        public rxLf.IPanelRenderer GetParent()
        {
            return parent;
        }

        /// <summary>
        /// Sets the parent. Attached to a root, every layer of the subtree takes its size again;
        /// detached, the layers free their bitmaps.
        /// </summary>
        public void CBk1(rxLf.IPanelRenderer value)
        {
            parent = value;
            RefreshAttachment();
        }

        private void RefreshAttachment()
        {
            foreach (var layer in HCdi())
            {
                if (Root == null)
                {
                    layer.pBiV();
                }
                else
                {
                    layer.wBi2();
                }
            }

            foreach (var child in children)
            {
                child.RefreshAttachment();
            }
        }

        public IEnumerable<jx4b> Children => children;

        /// <summary>
        /// The child is added before its parent is set, so the refresh that follows sees the new
        /// tree.
        /// </summary>
        public void AddChild(jx4b child)
        {
            children.Add(child);
            child.CBk1(this);
        }

        public void RemoveChild(jx4b child)
        {
            children.Remove(child);
            child.CBk1(null);
        }

        /// <summary>
        /// The layers, the host's content first, then the diagrams in the order they were added.
        /// </summary>
        public IEnumerable<hx4G.Vx48> HCdi()
        {
            yield return contentLayer;
            foreach (var element in elements)
            {
                yield return element;
            }
        }

        public IEnumerable<hx4G.Vx48> GetElements()
        {
            return HCdi();
        }

        public void AddElement(Px4a.Qx4u element)
        {
            elements.Add(element);
        }

        public void RemoveElement(Px4a.Qx4u element)
        {
            elements.Remove(element);
        }

        /// <summary>
        /// The layer that the host's content is drawn into.
        /// </summary>
        public hx4G.Vx48 eCHJ()
        {
            return contentLayer;
        }

        public nxAg.NxAU GetContent()
        {
            return content;
        }

        public void SetContent(nxAg.NxAU value)
        {
            content = value;
        }

        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                Invalidate(null);
            }
        }

        /// <summary>
        /// The bounds in the parent, in pixels. Changing them resizes the layers, lets the host lay
        /// out and redraw, and lays out the scroll bars again.
        /// </summary>
        public Qxqy Rect
        {
            get => rect;
            set
            {
                rect = value;
                foreach (var layer in HCdi())
                {
                    layer.wBi2();
                }

                host?.ksFV();
                host?.wsV4();
                LayoutScrollBars();
            }
        }

        /// <summary>
        /// Called when the root's size changes: every layer of the subtree takes its size again.
        /// </summary>
        public void kBka()
        {
            foreach (var layer in HCdi())
            {
                layer.wBi2();
            }

            foreach (var child in children)
            {
                child.kBka();
            }
        }

        /// <summary>
        /// The sum of the locations of this panel and of every panel above it, up to the root.
        /// </summary>
        public vxqL KBkZ()
        {
            var offset = vxqL.Zero;
            for (var node = this; node != null; node = node.parent as jx4b)
            {
                offset = offset + node.Rect.Location;
            }

            return offset;
        }

        /// <summary>
        /// Without a root, the desktop's 96 dots per inch.
        /// </summary>
        public int GetDpi()
        {
            var root = Root;
            return root == null ? 96 : root.GetDpi();
        }

        public Quaratia.Platform.D2D.D2DRenderSurface GetContext()
        {
            return Root?.GetContext();
        }

        public Rendering.Composition.CompositionSwapChain iBqx()
        {
            return Root?.iBqx();
        }

        public nint LCH9()
        {
            var root = Root;
            return root == null ? IntPtr.Zero : root.VBzK();
        }

        /// <summary>
        /// Needs a root. The context is moved so that it draws in this panel's coordinates.
        /// </summary>
        public Ix7j.jx7C MeasureText(LineHeightOptions options)
        {
            var result = Root.MeasureText(options);
            result.BCxN(-KBkZ());
            return result;
        }

        /// <summary>
        /// From this panel's coordinates to the screen; without a root, the origin.
        /// </summary>
        public vxqL wCdd(vxqL point)
        {
            var root = Root;
            return root == null ? vxqL.Zero : root.wCdd(point + KBkZ());
        }

        /// <summary>
        /// From the screen to this panel's coordinates.
        /// </summary>
        public vxqL rCdH(vxqL point)
        {
            var root = Root;
            var result = root == null ? vxqL.Zero : root.rCdH(point);
            return result - KBkZ();
        }

        public void Invalidate(Qxqy? area = null)
        {
            contentLayer.jBic(area);
        }

        public vxqL GetOffset()
        {
            return totalOffset;
        }

        /// <summary>
        /// Only gathers the scroll: the layers shift their pending dirty areas at once, while the
        /// bitmaps are moved on the next update, so several scrolls between updates move them once.
        /// Without a root nothing happens.
        /// </summary>
        public void Scroll(double dx, double dy, bool redraw = true)
        {
            if (Root == null)
            {
                return;
            }

            var delta = new vxqL(dx, dy);
            totalOffset = totalOffset + delta;
            foreach (var layer in HCdi())
            {
                layer.XBi5(delta);
            }

            pendingOffset = pendingOffset + delta;
        }

        public void Update()
        {
            ApplyPendingScroll();
            contentLayer.Update();
        }

        /// <summary>
        /// Moves each layer bitmap by the gathered scroll offset and marks only the strips that
        /// scrolling uncovers as dirty. The pixels go through the root's scratch bitmap because the
        /// source and the target overlap in the same bitmap.
        /// </summary>
        private void ApplyPendingScroll()
        {
            var offset = pendingOffset;
            if (offset == vxqL.Zero)
            {
                return;
            }

            SplitScroll(offset, out var kept, out var shift, out var exposedStrips);
            foreach (var layer in HCdi())
            {
                if (layer.IsEmpty)
                {
                    continue;
                }

                if (kept.IsEmpty(false))
                {
                    layer.jBic(null);
                    continue;
                }

                var source = kept - shift;
                if (source.Width > 0.0 && source.Height > 0.0)
                {
                    var copy = Root.FBuU(source.Size);
                    copy.CopyFromBitmap(layer.Bitmap, new RawPoint(0, 0), txLv.FxL2.XBRb(source));
                    using (txLv.FxL2.iBxK(layer.lBir()))
                    {
                        layer.lBir().Clear(new RawColor4(0f, 0f, 0f, 0f));
                    }

                    layer.Bitmap.CopyFromBitmap(copy, txLv.FxL2.aBRC(kept.Location));
                }

                foreach (var strip in exposedStrips)
                {
                    layer.jBic(strip);
                }
            }

            SyncScrollBars();
            pendingOffset = vxqL.Zero;
        }

        /// <summary>
        /// Splits a scroll offset into the part of the bitmap that stays valid, the shift that
        /// moves it, and the strips that scrolling uncovers. With bounds 100x80 and offset (10, -5),
        /// the kept area is 90x75 at (0, 5), the shift is (-10, 5), and the strips are
        /// (90, 0, 10, 80) and (0, 0, 100, 5).
        /// </summary>
        private void SplitScroll(vxqL offset, out Qxqy kept, out vxqL shift, out List<Qxqy> exposedStrips)
        {
            var bounds = new Qxqy(vxqL.Zero, Rect.Size);
            exposedStrips = new List<Qxqy>();
            var dx = offset.X;
            var dy = offset.Y;
            var x = bounds.X;
            var y = bounds.Y;
            if (dx < 0.0)
            {
                x -= dx;
                exposedStrips.Add(new Qxqy(0.0, 0.0, -dx, bounds.Height));
            }

            if (dx > 0.0)
            {
                exposedStrips.Add(new Qxqy(bounds.Width - dx, 0.0, dx, bounds.Height));
            }

            if (dy < 0.0)
            {
                y -= dy;
                exposedStrips.Add(new Qxqy(0.0, 0.0, bounds.Width, -dy));
            }

            if (dy > 0.0)
            {
                exposedStrips.Add(new Qxqy(0.0, bounds.Height - dy, bounds.Width, dy));
            }

            kept = new Qxqy(x, y, bounds.Width - Math.Abs(dx), bounds.Height - Math.Abs(dy));
            shift = new vxqL(-dx, -dy);
        }

        public void Reset()
        {
            foreach (var layer in HCdi())
            {
                layer.Reset();
            }

            foreach (var child in children)
            {
                child.Reset();
            }
        }

        /// <summary>
        /// Draws the scroll bars, when the panel has them, and then the children's, clipped to the
        /// parent.
        /// </summary>
        public void GBkx(mxL9.QxLE context)
        {
            using (ClipToParent(context))
            {
                if (scrollBarsEnabled)
                {
                    verticalScrollBar.Draw(context);
                    horizontalScrollBar.Draw(context);
                }

                foreach (var child in children)
                {
                    child.GBkx(context);
                }
            }
        }

        /// <summary>
        /// When the parent holds the whole panel no clip is needed and the result is null, which a
        /// using block accepts.
        /// </summary>
        private IDisposable ClipToParent(mxL9.QxLE context)
        {
            if (parent == null)
            {
                return null;
            }

            var parentRect = Px4R.ControlScaleExtensions.AbsoluteRect(parent);
            var ownRect = Px4R.ControlScaleExtensions.AbsoluteRect(this);
            if (parentRect.Contains(ownRect))
            {
                return null;
            }

            var scope = exQj.dxQC.km68(context, default(vxqL), double.NaN, double.NaN);
            context.UCx7(parentRect.Intersection(ownRect), Quaratia.Platform.Drawing.CombineMode.Intersect);
            return scope;
        }

        public bool GBkQ()
        {
            return scrollBarsEnabled;
        }

        public void tBkG(bool value)
        {
            scrollBarsEnabled = value;
        }

        /// <summary>
        /// A press on an active scroll bar starts dragging it and returns true; the press then
        /// belongs to the panel and not to the host.
        /// </summary>
        public bool LBkT(vxqL point)
        {
            if (!scrollBarsEnabled)
            {
                return false;
            }

            foreach (var bar in new[] { horizontalScrollBar, verticalScrollBar })
            {
                if (bar.IsActive && bar.Bounds.Contains(point))
                {
                    bar.MouseDown(point);
                    activeScrollBar = bar;
                    return true;
                }
            }

            return false;
        }

        public void hBk0(vxqL point)
        {
            if (verticalScrollBar.IsActive)
            {
                verticalScrollBar.UpdateHover(point);
            }

            if (horizontalScrollBar.IsActive)
            {
                horizontalScrollBar.UpdateHover(point);
            }
        }

        public void kBkv(vxqL point)
        {
            activeScrollBar?.MouseMove(point);
        }

        /// <summary>
        /// Ends the drag that LBkT started.
        /// </summary>
        public void lBks()
        {
            activeScrollBar?.MouseUp();
            activeScrollBar = null;
        }

        public void pBkO()
        {
            LayoutScrollBars();
            horizontalScrollBar.Visible = true;
            verticalScrollBar.Visible = true;
        }

        public void lBk4()
        {
            horizontalScrollBar.Visible = false;
            verticalScrollBar.Visible = false;
        }

        /// <summary>
        /// The bars lie along the right and bottom edges, in the root's coordinates, each one three
        /// margins short so that they do not meet in the corner. A bar is active only when the
        /// content is larger than the panel.
        /// </summary>
        private void LayoutScrollBars()
        {
            if (host == null)
            {
                return;
            }

            var bounds = new Qxqy(KBkZ(), Rect.Size);
            var scale = Px4R.ControlScaleExtensions.Scale(this);
            var margin = 1.0 * scale;
            var thickness = 9.0 * scale;
            horizontalScrollBar.Bounds = new Qxqy(bounds.Left + margin, bounds.Bottom - thickness - margin, bounds.Width - 3.0 * margin, thickness);
            verticalScrollBar.Bounds = new Qxqy(bounds.Right - thickness - margin, bounds.Top + margin, thickness, bounds.Height - 3.0 * margin);
            var range = GetScrollRange();
            var ratio = Rect.Size / (host.As2O() * scale);
            horizontalScrollBar.ThumbRatio = ratio.Width;
            verticalScrollBar.ThumbRatio = ratio.Height;
            horizontalScrollBar.IsActive = range.Width > 0.0;
            verticalScrollBar.IsActive = range.Height > 0.0;
        }

        /// <summary>
        /// How far the content can scroll, in pixels: the scaled content size less the panel size.
        /// </summary>
        private UxuM GetScrollRange()
        {
            return host.As2O() * Px4R.ControlScaleExtensions.Scale(this) - Rect.Size;
        }

        /// <summary>
        /// Puts the host's scroll position into the bars without the bars scrolling the host back.
        /// </summary>
        private void SyncScrollBars()
        {
            if (host == null)
            {
                return;
            }

            suppressScrollSync = true;
            try
            {
                var scrolled = host.GCG9() * Px4R.ControlScaleExtensions.Scale(this);
                var range = GetScrollRange();
                verticalScrollBar.Value = global::Shared.Numerics.NumberExtensions.IsNear(range.Height, 0.0, 1e-05) ? 0.0 : scrolled.Y / range.Height;
                horizontalScrollBar.Value = global::Shared.Numerics.NumberExtensions.IsNear(range.Width, 0.0, 1e-05) ? 0.0 : scrolled.X / range.Width;
            }
            finally
            {
                suppressScrollSync = false;
            }
        }

        /// <summary>
        /// The bar value is a fraction of the distance the content can scroll: content size less
        /// the host's visible size.
        /// </summary>
        private void VerticalScrollBar_Changed(object sender, EventArgs e)
        {
            if (suppressScrollSync || host == null)
            {
                return;
            }

            var y = verticalScrollBar.Value * (host.As2O().Height - host.SCGZ().Height);
            host.NCGf(new vxqL(host.GCG9().X, y));
        }

        private void HorizontalScrollBar_Changed(object sender, EventArgs e)
        {
            if (suppressScrollSync || host == null)
            {
                return;
            }

            var x = horizontalScrollBar.Value * (host.As2O().Width - host.SCGZ().Width);
            host.NCGf(new vxqL(x, host.GCG9().Y));
        }

        /// <summary>
        /// Gives this panel the root's keyboard focus.
        /// </summary>
        public void Activate()
        {
            Root?.cBqm(this);
        }

        /// <summary>
        /// Makes this panel the root's captured child, so that it gets the mouse.
        /// </summary>
        public void oCHf()
        {
            Root?.PBqs(this);
        }

        /// <summary>
        /// Releases the mouse capture.
        /// </summary>
        public void DCHN()
        {
            Root?.DCHN();
        }

        public void kCHZ()
        {
        }

        public bool QCHu()
        {
            return true;
        }

        private void StylesManager_StylesChanged(object sender, EventArgs e)
        {
            Invalidate(null);
        }

        public void Dispose()
        {
            norratra.HtN.Current.Uvne(new EventHandler(StylesManager_StylesChanged));
            contentLayer.sBiF();
        }

        /// <summary>
        /// The layer that the panel's host draws its content into, over the visible part of the
        /// content.
        /// </summary>
        private sealed class ContentLayer : hx4G.Vx48
        {
            private readonly jx4b owner;

            public ContentLayer(jx4b owner)
                : base(owner)
            {
                this.owner = owner;
            }

            public override void hCHo(mxL9.QxLE context)
            {
                var panelHost = owner.Host;
                if (panelHost == null)
                {
                    return;
                }

                panelHost.csVk(new rvy.pvb(context, new Qxqy(panelHost.GCG9(), panelHost.SCGZ())));
            }
        }
    }
}
