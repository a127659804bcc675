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

            bool needsFrame = false;
            double frameWidth = BorderWidth;
            if (global::Utilities.Numerics.NumericExtensions.IsZero(frameWidth, 1e-05))
            {
                // A zero width is replaced by 1 so the fallback frame has a drawable stroke.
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
                frameFill = new hxuX.Dxup(context);
                needsFrame = true;
            }

            renderState = needsFrame ? y0Mw(Rect, frameWidth, BoxModel, frameFill, framePattern) : null;
        }

        /// <summary>
        /// Resets the cached override state. Setting R1xq to NaN makes KLZy fall back to Opacity.
        /// </summary>
        public void ClearOverrideRender()
        {
            styleState = null;
            R1xq = double.NaN;
            renderState = null;
        }

        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context)
        {
            nxqb.IPointQuad sizingRect = SizingRect;
            Ix7j.jx7C graphics = context.U0uJ();
            double renderScale, strokeScale;
            kxuF.SxuJ.fW4G(graphics, out renderScale, out strokeScale);

            bool drawInnerShadow;
            // Inner shadows are drawn only on Mac, and only when context.rycA() is false.
            if (B12G.C123.Information.oLJQ() == OS.Mac)
                drawInnerShadow = !context.rycA();
            else
                drawInnerShadow = false;

            BmV.ImageAsset image = Image;
            if (!Image.IsEmpty())
                image = context.GetOverrides(EmsJ()).GetImage(image);

            double opacity = global::Utilities.Numerics.NumericExtensions.IsNaN(R1xq) ? Opacity : R1xq;

            gxqi.Qxqy shadowMargin;
            if (OuterShadow.On)
            {
                IxxO.hxx0 owner = M0TD() != null ? M0TD().aCcJ() : null;
                shadowMargin = u0hj(owner, true, false).lWMF(false);
            }
            else
            {
                shadowMargin = gxqi.Qxqy.rWyH;
            }

            IxqF.nxqJ clip = context.CreateRenderOptions();
            // OffsetToEditorDiagram(null) is subtracted from the clip only when one is set, because an unset clip
            // must stay unset.
            if (clip.MWvs.HasValue)
                clip.MWvs -= OffsetToEditorDiagram(null);

            if (Shape != Shape.Vector)
            {
                using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), opacity, double.NaN))
                {
                    // _CachedInternalSizingRect is only valid inside this block and is reset to
                    // null at the end of it.
                    _CachedInternalSizingRect = Hypm(strokeScale);
                    // With a fallback frame, its width is added to the stroke scale. Without one,
                    // the plain border width is used.
                    double frameWidth = renderState != null ? strokeScale + renderState.Width : BorderWidth;

                    jxqo.yxqY painter = jxqo.yxqY.dWvW(e00q(), Shape, _CachedInternalSizingRect.RCh7(), frameWidth, BoxModel, CrossHairOffset?.Copy(), renderScale, false);
                    painter.iCh4();
                    painter.YA2S(styleState);

                    gxqi.Qxqy shadowRect = _CachedInternalSizingRect.RCh7();
                    if (Shape == Shape.HorizontalLine || Shape == Shape.VerticalLine)
                    {
                        // Straight lines with line ends enlarge the shadow rectangle by the border
                        // width so the shadow also covers the caps.
                        if (!G2e.a2K.None(LineEnds.fWDR) || !G2e.a2K.None(LineEnds.fWDx))
                            shadowRect = shadowRect + BorderWidth;
                    }

                    using (TextRectObject.PushRotation(graphics, sizingRect.Center, sizingRect.Rotation))
                    {
                        using (exQj.dxQC.am6V(graphics, OuterShadow, shadowRect + shadowMargin))
                        {
                            SxqS.SxqM placeholderMark = null;
                            if (Shape == Shape.Placeholder)
                            {
                                placeholderMark = zypv();
                            }
                            // If no fallback frame exists, a frame is built on demand from the
                            // internal sizing rectangle.
                            var frame = renderState ?? w0hz(_CachedInternalSizingRect.RCh7(), null);
                            painter.vWsv(clip, frame, image, placeholderMark, false, true);
                        }

                        if (drawInnerShadow)
                            painter.VApP(graphics, InnerShadow);
                    }

                    _CachedInternalSizingRect = null;
                }
            }
            else
            {
                using (exQj.dxQC.km68(graphics, Location, opacity, double.NaN))
                {
                    MultipleControlPoints(strokeScale);
                    Mypd(renderScale, strokeScale, -1, 0);
                    Uxqk.uxqN rotatedShadow = OuterShadow.Rotate(lastRotation);

                    // Entries matching keu, kev and kew are pruned before painting. vMyM and YMys
                    // are optional and are skipped when null.
                    vectorData.uW4H.RemoveAll(keu);
                    if (vectorData.mW4V != null)
                        vectorData.mW4V.RemoveAll(kev);
                    if (vectorData.XW4e != null)
                        vectorData.XW4e.RemoveAll(kew);

                    // The vector branch draws relative to Location, which iAZm applies, so the
                    // rotation centre is taken relative to Location too.
                    using (TextRectObject.PushRotation(graphics, sizingRect.Center - sizingRect.Location, sizingRect.Rotation))
                    using (exQj.dxQC.am6V(graphics, rotatedShadow, new gxqi.Qxqy(global::Geometry.Vector2D.Zero, Size) + shadowMargin))
                    {
                        vectorData.JW4P(clip, styleState, image, true);
                        if (renderState != null)
                            vectorData.jW4Y = renderState;
                        vectorData.PW43(graphics, context.rycA());
                    }
                }
            }

            base.Render(context);
            zIPU(graphics);
        }

        public static rxAc.PathData Jypf(List<CxA6.lxAZ> lines, object RotatedSizingRect, double padding, BoxModel boxModel, double maxWidth)
        {
            // Returns null when jV7v reports no lines, so callers must handle the null result.
            if (!eVaz.mVap.jV7v<CxA6.lxAZ>(lines))
                return null;

            var rect = (nxqb.IPointQuad)RotatedSizingRect;
            global::Geometry.Vector2D size;
            // For this box model the size is derived from two corners, with 1 subtracted from the
            // far corner, using 0.5 in hmr4.
            if (G2e.a2K.TvRF(boxModel))
                size = exQj.dxQC.hmr4(rect.wChI(), rect.QChL() - 1d, 0.5);
            else
                size = rect is SxqS.SxqM rotated ? rotated.pChV() : rect.Center;

            var layoutRect = new SxqS.SxqM(rect.RCh7(), size, rect.Rotation);

            global::Quaratia.RectD? noMargin = null;
            var layout = new rxAc.PathData(noMargin, BoxModel.BorderBox);
            layout.VmNu(new global::Quaratia.RectD(padding));
            layout.BoxModel = boxModel;
            layout.AddCurvePoints(layoutRect, lines, maxWidth);
            return layout;
        }

        /// <summary>
        /// Returns the cross-mark box for placeholder text, or null when the shape is not a
        /// placeholder, when WVXv fails for Text, or when the box collapses.
        /// </summary>
        private SxqS.SxqM zypv()
        {
            if (Shape != Shape.Placeholder)
                return null;
            if (!EVXj.StringExtensions.IsNotNullOrEmpty(Text))
                return null;

            nxqb.IPointQuad sizingRect = SizingRect;
            gxqi.Qxqy textRect = this.RichTextPanel.Rect;
            var textBox = new SxqS.SxqM(textRect, TextRotation);
            double textWidth = TextFullWidth;

            // The text rectangle is padded by 2 on each side before it is clamped.
            double left = textRect.Left - 2d;
            double right = textRect.Right + 2d;
            double top = textRect.Top - 2d;
            double bottom = textRect.Bottom + 2d;

            double textRotation = TextRotation;
            double relativeRotation = sizingRect.Rotation - textRotation;
            // When the text is rotated relative to the shape, the bounds are clamped to the
            // axis-aligned hull of the shape inset by 4 at that relative rotation.
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(relativeRotation, 1e-05))
            {
                var innerBox = new SxqS.SxqM(sizingRect.RCh7().FWM7(global::Geometry.Vector2D.Zero) - 4d, relativeRotation);
                var corners = new List<global::Geometry.Vector2D>();
                corners.Add(innerBox.wChI());
                corners.Add(innerBox.dCh9());
                corners.Add(innerBox.LChf());
                corners.Add(innerBox.QChL());

                double minX = eVaz.mVap.NVCk<global::Geometry.Vector2D, double>(corners, kex);
                double maxX = eVaz.mVap.IVC2<global::Geometry.Vector2D, double>(corners, kez);
                double minY = eVaz.mVap.NVCk<global::Geometry.Vector2D, double>(corners, kfa);
                double maxY = eVaz.mVap.IVC2<global::Geometry.Vector2D, double>(corners, kfb);

                left = Math.Max(left, minX);
                right = Math.Min(right, maxX);
                top = Math.Max(top, minY);
                bottom = Math.Min(bottom, maxY);
            }

            // Narrower text shrinks the mark to the text's width, placed according to the
            // horizontal alignment.
            if (textWidth < textRect.Width)
            {
                AxStringAlignment alignment = AttributedString.F1Dr().HorizontalAlignment;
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
            if (VerticalAlignment != AxStringAlignment.Center)
            {
                gxqi.Qxqy area = sizingRect.RCh7().FWM7(global::Geometry.Vector2D.Zero);
                global::Geometry.Vector2D shift = area.Center - textRect.Center;
                // When vertical alignment is not centre, this offset corrects for rotation about
                // the text centre instead of the area centre.
                offset = shift - exQj.dxQC.Rotate(shift, textRotation);
            }

            if (right < left)
                return null;
            if (bottom < top)
                return null;

            // The bounds are converted into fractions of the text rectangle, so LChv can apply
            // them in the rotated text box.
            var topLeft = new global::Geometry.Vector2D((left - textRect.Left) / textRect.Width, (top - textRect.Top) / textRect.Height);
            var bottomRight = new global::Geometry.Vector2D((right - textRect.Right) / textRect.Width, (bottom - textRect.Bottom) / textRect.Height);
            return new SxqS.SxqM(textBox.LChv(topLeft, bottomRight) + (sizingRect.Location + offset), -relativeRotation);
        }

        public void CompoundVectorBounds()
        {
            List<List<LxAn.xxAf>> paths = cyz1(0d, false, false);
            AllCompoundRectangles = new List<SxqS.SxqM>();
            // Only half the border width lies outside the path, so each box is grown by half.
            double borderOut = BorderWidth / 2d;
            foreach (var path in paths)
            {
                AllCompoundRectangles.AddRange(eVaz.mVap.Select<FA45.EA4P, FA45.EA4P>(vyp0(path), box => rype(box, borderOut)));
            }
        }

        internal static FA45.EA4P rype(object box, double borderOut)
        {
            var rotatedBox = (FA45.EA4P)box;
            // The box rotation is rounded to a whole angle, and the leftover error grows the
            // rectangle instead. For example, with a 10 by 2 box and an error of 0.3, the growth
            // is 12 times wVuw(0.3), plus at least 0.5.
            double roundedRotation = global::Utilities.Numerics.NumericExtensions.Round(rotatedBox.Rotation, 0, MidpointRounding.AwayFromZero);
            double rotationError = Math.Abs(roundedRotation - rotatedBox.Rotation);
            // The border term is never below 0.5, so even zero-width borders get a half-unit
            // margin.
            double delta = (rotatedBox.Height + rotatedBox.Width) * global::Utilities.Numerics.NumericExtensions.ToRadians(rotationError) + Math.Max(borderOut, 0.5);
            global::Geometry.Rect twistRect = rotatedBox.mFcV() + delta;
            return new FA45.EA4P(twistRect.WA5K(true), roundedRotation);
        }

        /// <summary>
        /// Groups segment boxes into merged boxes, then adds line-end cap boxes. A path whose
        /// segments are all degenerate yields an empty list, so it adds no boxes and no caps.
        /// </summary>
        private List<FA45.EA4P> vyp0(List<CAed.aAet> segments)
        {
            var degenerate = new Dictionary<CAed.aAet, bool>();
            var allDegenerate = true;
            foreach (var segment in segments)
            {
                var isDegenerate = segment.yFNE(0.0001);
                degenerate[segment] = isDegenerate;
                allDegenerate = allDegenerate & isDegenerate;
            }
            if (allDegenerate)
                return new List<FA45.EA4P>();

            var boxes = eVaz.mVap.lVD1<FA45.EA4P>(eVaz.mVap.Select<CAed.aAet, FA45.EA4P>(eVaz.mVap.CVkx<CAed.aAet>(segments, kfc), kfd));

            // This sentinel can never equal a real quadrant, so the first box never extends a
            // group. Because the group is still empty at that point, nothing is flushed.
            const int dummyAngleDirection = -1000;
            int oldRad4 = dummyAngleDirection;

            var group = new List<FA45.EA4P>();
            var result = new List<FA45.EA4P>();

            foreach (var box in boxes)
            {
                // Integer division buckets rotation into 90-degree quadrants, for example 135
                // becomes 1 and 45 becomes 0. A change of quadrant starts a new group.
                var quadrant = (int)box.Rotation / 90;
                var aspect = Math.Max(box.Width, 1.0) / Math.Max(box.Height, 1.0);
                // A box whose aspect falls below 0.03 or above 30 closes the current group before
                // it is added. With both sides clamped to at least 1, a 60 by 1 box gives 60 and
                // forces the break.
                if (quadrant != oldRad4 || 0.03 > aspect || 30.0 < aspect)
                {
                    if (eVaz.mVap.yV7Q<FA45.EA4P>(group))
                    {
                        result.Add(gypW(group));
                        group = new List<FA45.EA4P>();
                    }
                }

                group.Add(box);
                oldRad4 = quadrant;
            }
            // The last group is flushed here because the loop only flushes when a break is found.
            if (eVaz.mVap.yV7Q<FA45.EA4P>(group))
            {
                result.Add(gypW(group));
            }

            if (o1x9)
            {
                QMVN.oMVg.UMI1<CAed.aAet>(segments);
                foreach (CAed.aAet segment in eVaz.mVap.CVkx<CAed.aAet>(segments, kfe))
                {
                    CAed.aAet first = segment;
                    CAed.aAet last = segment;
                    // These walks step off degenerate or non-UA0e segments toward neighbours. They
                    // rely on such a neighbour existing, which holds because at least one segment
                    // is known to be non-degenerate.
                    while (!first.UA0e || degenerate[first])
                        first = (CAed.aAet)first.tA82();
                    while (!last.UA0e || degenerate[last])
                        last = (CAed.aAet)last.lA84();

                    if (first.UA0e && !degenerate[first])
                    {
                        FA45.EA4P startCap = AAbz.ArrowHeadEndpointCalculator.GetStartArrowHeadBounds(first, LineEnds.fWDR, BorderWidth);
                        if (startCap != null)
                        {
                            // Caps whose rectangle satisfies xA4n are dropped and never enter the
                            // result.
                            if (!startCap.mFcV().xA4n())
                                result.Add(startCap);
                        }
                    }

                    if (last.UA0e && !degenerate[last])
                    {
                        // The end cap takes last.SFNb() while the start cap takes first as it is,
                        // so each cap is computed from its own end of the path.
                        FA45.EA4P endCap = AAbz.ArrowHeadEndpointCalculator.GetStartArrowHeadBounds(last.SFNb(), LineEnds.fWDx, BorderWidth);
                        if (endCap != null)
                        {
                            if (!endCap.mFcV().xA4n())
                                result.Add(endCap);
                        }
                    }
                }
            }

            return result;
        }
    }
}
