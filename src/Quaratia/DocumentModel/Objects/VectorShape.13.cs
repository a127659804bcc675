using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    // The members of the readable vector shape halves (VectorShape.2.cs, .3.cs, .5.cs) that wait on
    // pieces no build of the tree holds: the shape painter's members on jxqo.yxqY (dWvW, iCh4,
    // YA2S, vWsv, VApP, YAzB), the render flag RenderContext.rycA, the pruning predicates keu/kev/kew
    // and zIPU, the ray tests of LxAn.xxAf (HsccH70, UJwLH70, KaJGH70, AGuZH70),
    // and build A's compound-box types (FA45.EA4P, CAed.aAet) with the lost
    // predicates kfc/kfd/kfe and the merge gypW; from VectorShape.cs, lxAZ.IsUniformBorder and the
    // paint hook OnPaintContainer, which the C base lacks (C paints through Render). Kept apart so
    // the rest of the class can compile.
    public partial class VectorShape
    {
        public override void RenderInvisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext args)
        {
            if (args.MaskHiddenObjects)
            {
                nxqb.IPointQuad rect = SizingRect;
                Ix7j.jx7C graphics = args.U0uJ();
                kxuF.SxuJ.fW4G(graphics, out double scale, out double outset);
                if (Shape != Quaratia.Platform.Shape.Vector)
                {
                    // The outset-grown sizing rect is cached so Hypm returns it during this draw.
                    // It is cleared afterwards so later calls compute it again.
                    _CachedInternalSizingRect = Hypm(outset);
                    double augmentedBorderWidth = BorderWidth + outset;
                    nxAg.NxAU color = J0s1.Color;
                    // Opacity is taken from the mask colour's alpha and applied as a layer. The
                    // brush itself is drawn fully opaque so overlapping parts do not add up alpha.
                    double opacity = color.cmok();
                    color = J0s1.Color;
                    bxAi.MxAy brush = new bxAi.MxAy(color.WithAlpha(255));
                    using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), opacity, double.NaN))
                    {
                        jxqo.yxqY geometry = jxqo.yxqY.dWvW(this.e00q(), this.Shape, this._CachedInternalSizingRect.RCh7(), augmentedBorderWidth, this.BoxModel, this.SmartInfo, scale, true);
                        geometry.iCh4();
                        bool hasFirstPaths = geometry.lWsr.Any();
                        bool hasSecondPaths = geometry.gWsp.Any();
                        using (TextRectObject.PushRotation(graphics, rect.Center, rect.Rotation))
                        {
                            var outline = new rxAc.PathData(null, this.BoxModel);
                            outline.AddItems(geometry.YAzB, true);
                            graphics.gCy3(brush, outline);
                            // Closed runs are filled as closed paths, open runs as open ones, each
                            // at the augmented border width.
                            if (hasFirstPaths)
                            {
                                graphics.tCyO(brush, geometry.lWsr.Select(items => rxAc.PathData.FromItems(augmentedBorderWidth, true, items)).ToList());
                            }

                            if (hasSecondPaths)
                            {
                                graphics.tCyO(brush, geometry.gWsp.Select(items => rxAc.PathData.FromItems(augmentedBorderWidth, false, items)).ToList());
                            }
                        }
                    }
                    _CachedInternalSizingRect = null;
                }
                else
                {
                    // Vector shapes are drawn relative to their location, so the rotation centre
                    // is offset by that location.
                    using (exQj.dxQC.km68(graphics, rect.Location, double.NaN, double.NaN))
                    {
                        Mypd(0.0, outset, -1, 0);
                        using (TextRectObject.PushRotation(graphics, rect.Center - rect.Location, rect.Rotation))
                        {
                            List<rxAc.PathData> fills = vectorData.BW4I();
                            if (fills.Any())
                            {
                                graphics.tCyO(J0s1, fills);
                            }

                            List<rxAc.PathData> list = rxAc.PathData.FromCurves(vectorData.cW4f, BorderWidth + outset, BoxModel);
                            if (list.Any())
                            {
                                graphics.hCyh(new global::Strokes.StrokePen(J0s1, BorderWidth), list);
                            }
                        }
                    }
                }
            }
        }

        // from VectorShape.3.cs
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

                    jxqo.yxqY painter = jxqo.yxqY.dWvW(e00q(), Shape, _CachedInternalSizingRect.RCh7(), frameWidth, BoxModel, SmartInfo?.Copy(), renderScale, false);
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

        public void CompoundVectorBounds()
        {
            List<List<LxAn.xxAf>> paths = WorldBezierCurves(0d, false, false);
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

        // from VectorShape.5.cs
        /// <summary>
        /// A point counts as inside when at most one of the four ray-crossing tests gives an even
        /// hit count, so one disagreeing test still reads as outside; edge-grazing points are
        /// judged by majority.
        /// </summary>
        internal static bool byzy(global::Geometry.Vector2D point, List<LxAn.xxAf> edges)
        {
            var outSideCheck = 0;
            if (eVaz.mVap.lVCQ(eVaz.mVap.Select(eVaz.mVap.Select(edges, edge => edge.HsccH70(point)), hits => hits.Count)) % 2 == 0)
                outSideCheck = outSideCheck + 1;

            if (eVaz.mVap.lVCQ(eVaz.mVap.Select(eVaz.mVap.Select(edges, edge => edge.UJwLH70(point)), hits => hits.Count)) % 2 == 0)
                outSideCheck = outSideCheck + 1;

            if (eVaz.mVap.lVCQ(eVaz.mVap.Select(eVaz.mVap.Select(edges, edge => edge.KaJGH70(point)), hits => hits.Count)) % 2 == 0)
                outSideCheck = outSideCheck + 1;

            if (eVaz.mVap.lVCQ(eVaz.mVap.Select(eVaz.mVap.Select(edges, edge => edge.AGuZH70(point)), hits => hits.Count)) % 2 == 0)
                outSideCheck = outSideCheck + 1;

            // With four tests, outside needs at least two even counts; exactly two even and two
            // odd reads as outside.
            return outSideCheck < 2;
        }

        // from VectorShape.cs
        public static bool VectorIsUniformBorder(List<CxA6.lxAZ> l1)
        {
            return l1.TrueForAll(p => p.IsUniformBorder);
        }

        protected override void OnPaintContainer(System.EventArgs e)
        {
            // Flags are recomputed before painting because Size may have changed since the last
            // calculation, and the line tests depend on it.
            CalculateSizingFlags();
            base.OnPaintContainer(e);
        }
    }
}
