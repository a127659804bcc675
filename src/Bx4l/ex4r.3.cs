using System;
using System.Collections.Generic;
using SharpDX.Direct2D1;
using nx45;
using Tx40;
using VNQ;
using vxqL = global::Geometry.Vector2D;

namespace Bx4l
{
    public partial class ex4r
    {
        /// <summary>
        /// Drops the bitmap and its device context and, with an explicit size and a host, makes a
        /// new bitmap as large as the visible bounds (rounded away from zero) on the host's device.
        /// The text is drawn into it on the next Redraw.
        /// </summary>
        public void RebuildBitmap()
        {
            if (!GetSize().HasValue)
                return;
            GetDeviceContext()?.Dispose();
            GetBitmap()?.Dispose();
            SetDeviceContext(null);
            SetBitmap(null);
            bitmapReady = false;
            RestartCaret();
            UpdateLayoutWidth();
            if (Host?.Root == null)
                return;
            RenderTarget renderTarget = Host.GetContext().GetDeviceContext();
            gxqi.Qxqy bounds = GetVisibleBounds();
            SharpDX.Size2F pixelSize = new SharpDX.Size2F((float)Math.Round(bounds.Width, MidpointRounding.AwayFromZero), (float)Math.Round(bounds.Height, MidpointRounding.AwayFromZero));
            BitmapRenderTarget bitmapRenderTarget = new BitmapRenderTarget(renderTarget, CompatibleRenderTargetOptions.None, pixelSize);
            try
            {
                SetBitmap(bitmapRenderTarget.Bitmap);
                SetDeviceContext(bitmapRenderTarget.QueryInterface<DeviceContext>());
                bitmapReady = false;
            }
            finally
            {
                // Only the wrapper render target is released; the bitmap and device context taken
                // from it are released on the next rebuild.
                bitmapRenderTarget.Dispose();
            }
        }

        /// <summary>
        /// Draws the text into the bitmap, scaled and shifted by the horizontal scroll and by the
        /// gap between the visible bounds and the location, and then, when asked, invalidates the
        /// editor's area in the host.
        /// </summary>
        private void Redraw(bool invalidate = true)
        {
            if (!GetSize().HasValue)
                return;
            // The cached selection rectangles go stale once layout or scale changes.
            SetSelectionRectsCache(null);
            caretRect = gxqi.Qxqy.rWyH;
            DeviceContext context = GetDeviceContext();
            if (context == null)
                return;
            context.BeginDraw();
            SharpDX.Mathematics.Interop.RawMatrix3x2 oldTransform = context.Transform;
            try
            {
                float scale = (float)Scale;
                // The sub-pixel part of the location, in unscaled units, so the text drawn into the
                // bitmap lines up with the fractional place it is later drawn at. A location of
                // 10.4 at scale 2 gives 0.2.
                vxqL snapOffset = (GetLocation() - new vxqL(Math.Floor(GetLocation().X), Math.Floor(GetLocation().Y))) / (double)scale;
                gxqi.Qxqy bounds = GetVisibleBounds();
                vxqL boundsOffset = (bounds.Location - GetLocation()) / (double)scale;
                SharpDX.Matrix3x2 transform = SharpDX.Matrix3x2.Scaling(scale) * (SharpDX.Matrix3x2)oldTransform;
                // The scale is applied first, then the shift in unscaled units.
                transform = SharpDX.Matrix3x2.Translation((float)(-scrollX) + (float)snapOffset.X - (float)boundsOffset.X, (float)snapOffset.Y - (float)boundsOffset.Y) * transform;
                context.Transform = transform;
                context.Clear(null);
                gx4U.Cx4X.UB3u(context, Data, new gxqi.Qxqy(0, 0, GetBounds().Size), Quaratia.Platform.AxStringAlignment.Near, false, new gxqi.Qxqy(boundsOffset, bounds.Size / Scale));
            }
            finally
            {
                context.Transform = oldTransform;
                context.EndDraw();
            }
            bitmapReady = true;
            if (invalidate)
                Host?.Root?.Invalidate(GetBounds());
        }

        /// <summary>
        /// Shows the caret while the editor has the focus and a host, and restarts its blinking so
        /// it is visible right after each edit or move. A blink time of zero means a steady caret
        /// with no timer.
        /// </summary>
        public void RestartCaret()
        {
            int blinkTime = System.Windows.Forms.SystemInformation.CaretBlinkTime;
            bool showCaret = GetSelectionRects().Count == 0 && IsFocused() && Host != null;
            caretVisible = showCaret;
            if (!(blinkTime > 0 && showCaret))
            {
                caretTimer?.Stop();
                return;
            }
            if (caretTimer == null)
            {
                caretTimer = AppRuntime.AppHost.Services.BCl9();
                caretTimer.KCGw(OnCaretTimer);
                caretTimer.hCG7(blinkTime);
                caretTimer.MCGT(true);
            }
            caretTimer.Stop();
            caretTimer.Start();
        }

        /// <summary>
        /// Toggles the caret and invalidates only its rectangle.
        /// </summary>
        private void OnCaretTimer(object sender, EventArgs e)
        {
            caretVisible = !caretVisible;
            Host?.Root?.Invalidate(GetCaretRect());
        }

        /// <summary>
        /// The selection rectangles in editor units, cached until the next redraw.
        /// </summary>
        private List<gxqi.Qxqy> GetSelectionRects()
        {
            if (GetSelectionRectsCache() != null)
                return GetSelectionRectsCache();
            SetSelectionRectsCache(new List<gxqi.Qxqy>());
            if (HasSelection())
            {
                foreach (var (paragraphIndex, range) in mB1a())
                {
                    GetSelectionRectsCache().AddRange(GetRangeRects(Data[paragraphIndex], range));
                }
            }
            return GetSelectionRectsCache();
        }

        /// <summary>
        /// One rectangle for each hit-test box of the range, placed by the list indent, the
        /// paragraph top and, with browser line heights, the offset of the line it falls on.
        /// </summary>
        private List<gxqi.Qxqy> GetRangeRects(Ix4t paragraph, sNA range)
        {
            List<gxqi.Qxqy> rects = new List<gxqi.Qxqy>();
            double scale = Scale;
            double indent = paragraph.ListInfo.GetIndentWidth() * scale;
            bool browserLineHeight = GetLineHeightOptions() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser;
            SharpDX.DirectWrite.HitTestMetrics[] metrics = ((SharpDX.DirectWrite.TextLayout)paragraph.Layout).HitTestTextRange(range.OTbM, range.gTby, 0f, 0f);
            if (metrics.Length == 0)
                return rects;
            Jx4p.LineInfo[] lines = paragraph.xCHM();
            int lineIndex = 0;
            int lineStart = 0;
            if (browserLineHeight)
            {
                // Finds the line that holds the start of the range; each box is then taken to fall
                // on the following line, in order.
                for (; lineIndex < lines.Length; lineIndex++)
                {
                    int lineEnd = lineStart + lines[lineIndex].Metrics.Length;
                    if (lineEnd > range.OTbM)
                        break;
                    lineStart = lineEnd;
                }
            }
            foreach (SharpDX.DirectWrite.HitTestMetrics metric in metrics)
            {
                // A box beyond the last line gets no offset.
                Jx4p.LineInfo line = browserLineHeight && lineIndex < lines.Length ? lines[lineIndex] : default(Jx4p.LineInfo);
                float lineOffset = browserLineHeight ? line.Y : 0f;
                rects.Add(new gxqi.Qxqy(metric.Left * scale + indent, metric.Top * scale + lineOffset + paragraph.PCHR() * scale, metric.Width * scale, metric.Height * scale));
                if (browserLineHeight)
                {
                    lineStart += line.Metrics.Length;
                    lineIndex++;
                }
            }
            return rects;
        }

        private IDisposable PushClip(Ix7j.jx7C graphics)
        {
            gxqi.Qxqy? clip = GetClipRect();
            // No clip is pushed when the clip already contains the editor.
            if (!clip.HasValue || clip.Value.Contains(GetBounds()))
                return null;
            Qx74.Nx7L state = graphics.Save();
            graphics.UCx7(clip.Value, Quaratia.Platform.Drawing.CombineMode.Intersect);
            return new Disposables.DisposableAction(() => graphics.kCyG(state));
        }

        private nxAg.NxAU GetCaretColor()
        {
            return Themes.ColorTheme.GetContrastingTextColor(BackgroundColor, gBGw());
        }

        private nxAg.NxAU GetSelectionColor()
        {
            return Themes.ColorTheme.GetContrastingSurfaceColor(BackgroundColor, gBGw());
        }

        /// <summary>
        /// Draws the selection, the text bitmap and the caret over the
        /// host's frame. The bitmap is redrawn first when it is stale, without invalidating, since
        /// a frame is already being drawn.
        /// </summary>
        public bool tCda(Ix7j.jx7C graphics, List<gxqi.Qxqy> rects)
        {
            if (!bitmapReady)
                Redraw(false);
            double scale = Scale;
            vxqL origin = GetLocation();
            gxqi.Qxqy bounds = GetVisibleBounds();
            if (bounds.IsEmpty(false))
                return true;
            IDisposable clip = PushClip(graphics);
            try
            {
                foreach (gxqi.Qxqy selectionRect in GetSelectionRects())
                {
                    // The boxes are in layout space; the horizontal scroll is removed before
                    // clipping to the bounds.
                    gxqi.Qxqy rect = selectionRect + origin;
                    rect -= new vxqL(scrollX * scale, 0.0);
                    graphics.tCym(GetSelectionColor().Pm7S(), rect.Intersection(bounds));
                }
                // The caret shows only with no selection and in the visible blink phase. In
                // overwrite mode it is drawn under the text, otherwise over it.
                bool drawCaret = GetSelectionRects().Count == 0 && caretVisible;
                if (drawCaret && IsInverted())
                {
                    drawCaret = false;
                    gxqi.Qxqy block = GetCaretRect();
                    block.X -= scrollX * scale;
                    graphics.tCym(norratra.HtN.avcn().ButtonPressedBorderColor.Pm7S(), block);
                }
                DeviceContext target = Host?.GetContext()?.GetDeviceContext();
                if (target != null && GetBitmap() != null)
                {
                    target.DrawImage(GetBitmap(), new SharpDX.Mathematics.Interop.RawVector2((float)Math.Floor(bounds.X), (float)Math.Floor(bounds.Y)), null, InterpolationMode.Linear, CompositeMode.SourceOver);
                }
                if (drawCaret)
                {
                    gxqi.Qxqy line = GetCaretRect();
                    line.X -= scrollX * scale;
                    graphics.tCym(GetCaretColor().Pm7S(), line);
                }
            }
            finally
            {
                clip?.Dispose();
            }
            return true;
        }
    }
}
