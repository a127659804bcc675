/*
 * VectorShape keeps its drawing overrides in renderState, styleState and R1xq, and computes
 * geometry used when a shape is rendered. ForceStrokeVisible fills renderState with a substitute
 * frame when the border would not show, and ClearOverrideRender resets all three override fields
 * together. Hypm returns the cached internal sizing quad or displaces SizingRect outward by the
 * border width. GetRenderPaths lays out text lines as curve points inside a rotated rectangle.
 * zypv computes a padded, alignment-narrowed text box for placeholder shapes that have text.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        /// <summary>
        /// Builds the fallback frame in renderState only when width, pattern or fill would leave no
        /// visible border. Any substitution sets needsFrame, and otherwise renderState is cleared to null.
        /// </summary>
        public void ForceStrokeVisible(nxAg.NxAU context)
        {
            // An opacity of about zero, within 1e-05, is forced to 1 on r00O() for the frame pass.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(Opacity, 1e-05))
                r00O().SetProp(Quaratia.Constants.PName.OPACITY, 1d);

            // Width, pattern and fill are checked independently, so a zero width alone still
            // yields a frame of width 1 that keeps the existing pattern and fill.
            bool needsFrame = false;
            double frameWidth = BorderWidth;
            if (global::Utilities.Numerics.NumericExtensions.IsZero(frameWidth, 1e-05))
            {
                frameWidth = 1d;
                needsFrame = true;
            }

            LineStyle framePattern = LinePattern;
            if (framePattern == LineStyle.None)
            {
                framePattern = LineStyle.Solid;
                needsFrame = true;
            }

            GxQJ.NxQk frameFill = BorderFill;
            if (frameFill.IsTransparent)
            {
                // context is only used here, when the border fill is transparent and a replacement
                // fill has to be built.
                frameFill = new hxuX.Dxup(context);
                needsFrame = true;
            }

            // Values that were not substituted pass to y0Mw unchanged, along with Rect and
            // BoxModel.
            renderState = needsFrame ? y0Mw(Rect, frameWidth, BoxModel, frameFill, framePattern) : null;
        }

        private nxqb.IPointQuad Hypm(double outset = 0.0)
        {
            // A cached quad takes priority, so outset is ignored whenever one is set.
            if (_CachedInternalSizingRect != null)
            {
                return _CachedInternalSizingRect;
            }
            // The displacement is clamped at zero, so an outset of -3 with a border width of 2
            // displaces by 0 rather than -1.
            return InternalDisplaceSizingRectangle(System.Math.Max(outset + BorderWidth, 0.0), BoxModel, SizingRect, Shape);
        }

        /// <summary>The opacity that overrides Opacity while drawing; NaN when there is none.</summary>
        private double R1xq = double.NaN;

        public void ClearOverrideRender()
        {
            // Resetting all three fields together keeps no override alive into a later draw; NaN
            // in R1xq means no opacity override.
            styleState = null;
            R1xq = double.NaN;
            renderState = null;
        }

        public static rxAc.PathData GetRenderPaths(List<CxA6.lxAZ> lines, object RotatedSizingRect, double padding, BoxModel boxModel, double maxWidth)
        {
            // When eVaz.mVap.jV7v rejects lines, no PathData is built.
            if (!eVaz.mVap.jV7v<CxA6.lxAZ>(lines))
                return null;

            // The parameter must be an nxqb.IPointQuad, because any other type makes this cast
            // throw InvalidCastException.
            var rect = (nxqb.IPointQuad)RotatedSizingRect;
            global::Geometry.Vector2D size;
            // For this box model the size is derived from two corners, with 1 subtracted from the
            // far corner, using 0.5 in hmr4.
            if (G2e.a2K.TvRF(boxModel))
                size = exQj.dxQC.hmr4(rect.wChI(), rect.QChL() - 1d, 0.5);
            else
                size = rect is SxqS.SxqM rotated ? rotated.pChV() : rect.Center;

            // The layout rectangle keeps the source quad's rotation and pairs RCh7 with the size
            // chosen above.
            var layoutRect = new SxqS.SxqM(rect.RCh7(), size, rect.Rotation);

            // The layout starts with no margin and BorderBox, then gets uniform padding and the
            // caller's box model before AddCurvePoints runs, so the points are laid out with both
            // settings applied.
            global::Quaratia.RectD? noMargin = null;
            var layout = new rxAc.PathData(noMargin, BoxModel.BorderBox);
            layout.VmNu(new global::Quaratia.RectD(padding));
            layout.BoxModel = boxModel;
            layout.AddCurvePoints(layoutRect, lines, maxWidth);
            return layout;
        }

        private SxqS.SxqM zypv()
        {
            // Only placeholder shapes with non-empty text get a box; every other case returns
            // null.
            if (Shape != Shape.Placeholder)
                return null;
            if (!EVXj.StringExtensions.IsNotNullOrEmpty(Text))
                return null;

            nxqb.IPointQuad sizingRect = SizingRect;
            gxqi.Qxqy textRect = this.RichTextPanel.Rect;
            var textBox = new SxqS.SxqM(textRect, TextRotation);
            double textWidth = TextFullWidth;

            // The text rect is grown by 2 on each side, so Left 10 and Right 50 become 8 and 52.
            double left = textRect.Left - 2d;
            double right = textRect.Right + 2d;
            double top = textRect.Top - 2d;
            double bottom = textRect.Bottom + 2d;

            double textRotation = TextRotation;
            double relativeRotation = sizingRect.Rotation - textRotation;
            // When the sizing and text rotations differ, the bounds are clipped to the
            // axis-aligned extents of four corners taken from the sizing area minus 4, rotated by
            // the relative rotation.
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(relativeRotation, 1e-05))
            {
                var innerBox = new SxqS.SxqM(sizingRect.RCh7().FWM7(global::Geometry.Vector2D.Zero) - 4d, relativeRotation);
                var corners = new List<global::Geometry.Vector2D>();
                corners.Add(innerBox.wChI());
                corners.Add(innerBox.dCh9());
                corners.Add(innerBox.LChf());
                corners.Add(innerBox.QChL());

                double minX = eVaz.mVap.NVCk<global::Geometry.Vector2D, double>(corners, n => n.X);
                double maxX = eVaz.mVap.IVC2<global::Geometry.Vector2D, double>(corners, n => n.X);
                double minY = eVaz.mVap.NVCk<global::Geometry.Vector2D, double>(corners, n => n.Y);
                double maxY = eVaz.mVap.IVC2<global::Geometry.Vector2D, double>(corners, n => n.Y);

                left = Math.Max(left, minX);
                right = Math.Min(right, maxX);
                top = Math.Max(top, minY);
                bottom = Math.Min(bottom, maxY);
            }

            // The span narrows to textWidth only when the text is narrower than its rect; centered
            // with left 8, right 52 and width 20, it becomes 20 to 40.
            if (textWidth < textRect.Width)
            {
                AxStringAlignment alignment = AttributedString.yv4c().HorizontalAlignment;
                if (global::Quaratia.Platform.PlatformEnumExtensions.Near(alignment))
                {
                    right = left + textWidth;
                }
                else if (G2e.a2K.Far(alignment))
                {
                    left = right - textWidth;
                }
                else
                {
                    left = (left + right) / 2d - textWidth / 2d;
                    right = left + textWidth;
                }
            }

            global::Geometry.Vector2D offset = global::Geometry.Vector2D.One;
            // Offset stays Vector2D.One for centered text; otherwise it is the center shift minus
            // that shift rotated by textRotation.
            if (VerticalAlignment != AxStringAlignment.Center)
            {
                gxqi.Qxqy area = sizingRect.RCh7().FWM7(global::Geometry.Vector2D.Zero);
                global::Geometry.Vector2D shift = area.Center - textRect.Center;
                offset = shift - exQj.dxQC.Rotate(shift, textRotation);
            }

            // Clipping can leave an empty span, and that yields null.
            if (right < left)
                return null;
            if (bottom < top)
                return null;

            // The bounds are converted into fractions of the text rectangle, so LChv can apply
            // them in the rotated text box.
            var topLeft = new global::Geometry.Vector2D((left - textRect.Left) / textRect.Width, (top - textRect.Top) / textRect.Height);
            // These fractions are measured from the right and bottom edges, so right 52 with Right
            // 50 and Width 40 gives an X fraction of 0.05.
            var bottomRight = new global::Geometry.Vector2D((right - textRect.Right) / textRect.Width, (bottom - textRect.Bottom) / textRect.Height);
            // The box is moved by the sizing location plus offset and rotated by the negated
            // relative rotation.
            return new SxqS.SxqM(textBox.LChv(topLeft, bottomRight) + (sizingRect.Location + offset), -relativeRotation);
        }
    }
}
