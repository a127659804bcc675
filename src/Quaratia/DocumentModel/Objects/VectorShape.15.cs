using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Drawing;
using Quaratia.Util;
using Shared.Numerics;
using Rect = gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    // Moved out of VectorShape.13.cs: the members that wait on pieces no build of the tree holds
    // (see the note there): Render needs yxqY.VApP (and vWsv from yxqY.3) and the pruning
    // predicates keu/kev/kew (rycA is C's IsForkedForMerge, zIPU oJ2.PaintBoxModel, SetShape
    // wypY); CompoundVectorBounds/rype/vyp0 build A's
    // FA45.EA4P/CAed.aAet with kfc/kfd/kfe and gypW; byzy the ray tests of LxAn.xxAf;
    // VectorIsUniformBorder lxAZ.IsUniformBorder; OnPaintContainer a base paint hook C lacks.
    // Also moved out of VectorShape.12.cs: the members that wait on the upgrade chain (the
    // after-load fixup, now on C's hook OnLoadComplete and LmsG, still waits on the FileVersion
    // feature versions, d1xG and the upgrade steps), the readable rotated Rectangle, ImageTile and
    // IRendererServices of the image export, the smart-point descriptor (PathGeometryDescriptor,
    // LayoutRect, NotchGeometry), the style-state resolver and the icon/label shape kinds.
    public partial class VectorShape
    {
        /// <summary>The last result of NeedsImage for root attributes.</summary>
        private bool t1xF;

        // from VectorShape.3.cs
        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context)
        {
            nxqb.IPointQuad sizingRect = SizingRect;
            Ix7j.jx7C graphics = context.z0uW();
            double renderScale, strokeScale;
            kxuF.SxuJ.fW4G(graphics, out renderScale, out strokeScale);

            bool drawInnerShadow;
            // Inner shadows are drawn only on Mac, and only when the context is not forked for merge
            // (build A's rycA, its IsParentOutputDocument; C's IsForkedForMerge, as Connector.9 reads it).
            if (AppRuntime.AppHost.OperatingSystem == OS.Mac)
                drawInnerShadow = !context.IsForkedForMerge;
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

                    // Build C's painter only reads the smart-point descriptor (as RenderInvisible
                    // passes it), so the shape's own descriptor is given rather than a copy.
                    jxqo.yxqY painter = jxqo.yxqY.dWvW(e00q(), Shape, _CachedInternalSizingRect.RCh7(), frameWidth, BoxModel, SmartInfo, renderScale, false);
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
                        vectorData.PW43(graphics, context.IsForkedForMerge);
                    }
                }
            }

            base.Render(context);
            PaintBoxModel(graphics);
        }

        public void CompoundVectorBounds()
        {
            List<List<LxAn.xxAf>> paths = WorldBezierCurves(0d, false, false);
            AllCompoundRectangles = new List<SxqS.SxqM>();
            // Only half the border width lies outside the path, so each box is grown by half.
            double borderOut = BorderWidth / 2d;
            foreach (var path in paths)
            {
                AllCompoundRectangles.AddRange(eVaz.mVap.Select<SxqS.SxqM, SxqS.SxqM>(vyp0(path), box => rype(box, borderOut)));
            }
        }

        internal static SxqS.SxqM rype(object box, double borderOut)
        {
            var rotatedBox = (SxqS.SxqM)box;
            // The box rotation is rounded to a whole angle, and the leftover error grows the
            // rectangle instead. For example, with a 10 by 2 box and an error of 0.3, the growth
            // is 12 times wVuw(0.3), plus at least 0.5.
            double roundedRotation = global::Utilities.Numerics.NumericExtensions.Round(rotatedBox.Rotation, 0, MidpointRounding.AwayFromZero);
            double rotationError = Math.Abs(roundedRotation - rotatedBox.Rotation);
            // The border term is never below 0.5, so even zero-width borders get a half-unit
            // margin.
            double delta = (rotatedBox.Height + rotatedBox.Width) * global::Utilities.Numerics.NumericExtensions.ToRadians(rotationError) + Math.Max(borderOut, 0.5);
            gxqi.Qxqy twistRect = rotatedBox.pWTJ() + delta;
            return new SxqS.SxqM(twistRect.lWMF(true), roundedRotation);
        }

        /// <summary>
        /// Groups segment boxes into merged boxes, then adds line-end cap boxes. A path whose
        /// segments are all degenerate yields an empty list, so it adds no boxes and no caps.
        /// </summary>
        private List<SxqS.SxqM> vyp0(List<LxAn.xxAf> segments)
        {
            var degenerate = new Dictionary<LxAn.xxAf, bool>();
            var allDegenerate = true;
            foreach (var segment in segments)
            {
                var isDegenerate = segment.SCxS(0.0001);
                degenerate[segment] = isDegenerate;
                allDegenerate = allDegenerate & isDegenerate;
            }
            if (allDegenerate)
                return new List<SxqS.SxqM>();

            // Only drawn (LmUt) segments of some length get a box: the closing edge of an open
            // path is not stroked, and pmnl gives a degenerate segment the unit box at the origin.
            // Each box is the segment's bounds in the frame of its chord.
            var boxes = eVaz.mVap.lVD1<SxqS.SxqM>(eVaz.mVap.Select<LxAn.xxAf, SxqS.SxqM>(eVaz.mVap.CVkx<LxAn.xxAf>(segments, segment => segment.LmUt && !segment.SCxS(0.0001)), segment => segment.pmnl()));

            // This sentinel can never equal a real quadrant, so the first box never extends a
            // group. Because the group is still empty at that point, nothing is flushed.
            const int dummyAngleDirection = -1000;
            int oldRad4 = dummyAngleDirection;

            var group = new List<SxqS.SxqM>();
            var result = new List<SxqS.SxqM>();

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
                    if (eVaz.mVap.yV7Q<SxqS.SxqM>(group))
                    {
                        result.Add(GetFullRect(group));
                        group = new List<SxqS.SxqM>();
                    }
                }

                group.Add(box);
                oldRad4 = quadrant;
            }
            // The last group is flushed here because the loop only flushes when a break is found.
            if (eVaz.mVap.yV7Q<SxqS.SxqM>(group))
            {
                result.Add(GetFullRect(group));
            }

            // The walks below need a drawn segment of some length to stop at; without one (only
            // the undrawn closing edge has length) there is no line end to cap.
            if (o1x9 && segments.Any(segment => segment.LmUt && !degenerate[segment]))
            {
                // The segments are linked into a ring, each to the next and the last to the first,
                // so the walks below can step past the ends of the list.
                LxAn.xxAf previous = segments[segments.Count - 1];
                foreach (LxAn.xxAf segment in segments)
                {
                    previous.Link(segment);
                    previous = segment;
                }
                // An undrawn (closing) edge marks a gap: the drawn run after it starts a line
                // and the drawn run before it ends one.
                foreach (LxAn.xxAf segment in eVaz.mVap.CVkx<LxAn.xxAf>(segments, segment => !segment.LmUt))
                {
                    LxAn.xxAf first = segment;
                    LxAn.xxAf last = segment;
                    // These walks step off degenerate or undrawn segments toward neighbours. They
                    // rely on such a neighbour existing, which holds because at least one segment
                    // is known to be non-degenerate.
                    while (!first.LmUt || degenerate[first])
                        first = (LxAn.xxAf)first.nWTF();
                    while (!last.LmUt || degenerate[last])
                        last = (LxAn.xxAf)last.LWTd();

                    if (first.LmUt && !degenerate[first])
                    {
                        SxqS.SxqM startCap = TxAj.LxAC.WmDB(first, LineEnds.fWDR, BorderWidth);
                        if (startCap != null)
                        {
                            // Caps whose rectangle is the NaN rect (every component NaN) are dropped and never
                            // enter the result.
                            if (!startCap.pWTJ().LWyC())
                                result.Add(startCap);
                        }
                    }

                    if (last.LmUt && !degenerate[last])
                    {
                        // The end cap takes the reversed last segment while the start cap takes
                        // first as it is, so each cap is computed from its own end of the path.
                        SxqS.SxqM endCap = TxAj.LxAC.WmDB(last.SCxP(), LineEnds.fWDx, BorderWidth);
                        if (endCap != null)
                        {
                            if (!endCap.pWTJ().LWyC())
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
            // The border runs uniformly round a path when every point has a segment after it
            // (build C's node keeps that as HigherSegmentExists).
            return l1.TrueForAll(p => p.HigherSegmentExists);
        }

        // Build C's model has no paint hook (it paints through Render); the flags are recomputed
        // where Size changes instead, which is what the readable paint hook guarded against.
        protected internal override void OnResized(System.EventArgs e)
        {
            // Flags are recomputed before painting because Size may have changed since the last
            // calculation, and the line tests depend on it.
            CalculateSizingFlags();
            base.OnResized(e);
        }
        // from VectorShape.6.cs (the readable FixupAfterLoad: build C's after-load hook is OnLoadComplete)
        protected override void OnLoadComplete()
        {
            if (Location.IsNaN())
            {
                DebugTools.DebugSettings.PrintInfo(StringTable.Get(339390), new object[] { ToString(), Shape, Location, Size });
                q0h3(new Point(100, 100), false, true);
            }

            if (Size.HasUndefined)
            {
                DebugTools.DebugSettings.PrintInfo(StringTable.Get(339464), new object[] { ToString(), Shape, Location, Size });
                G0hG(new Size(100, 100), false, true);
            }
            else if (Size.Width > 20000 || Size.Height > 20000)
            {
                Rect bounds = new Rect(Location, Size);
                Rect clipped = d1xG.Intersection(bounds);
                if (clipped.IsEmpty(false))
                {
                    clipped = new Rect(Point.Zero, Math.Min(bounds.Width, 20000), Math.Min(bounds.Height, 20000));
                }
                DebugTools.DebugSettings.PrintInfo(StringTable.Get(339530), new object[] { ToString(), Shape, Location, Size });
                G0hG(clipped.Size, false, true);
                q0h3(clipped.Location, false, true);
            }

            // The base fixup runs after the location and size repairs, so it sees the repaired
            // geometry.
            base.OnLoadComplete();

            if (LmsG() < FileVersion.BackImageToImage)
            {
                IEnumerable<HxxX.lxxp> styles = G0sF.Values.Concat(new HxxX.lxxp[] { MyStyle });
                foreach (HxxX.lxxp style in styles.Where(style => style != null))
                {
                    style.Image = style.BackImage;
                    style.OnPropertyChanged(PName.BACK_IMAGE);
                }
            }

            if (LmsG() < FileVersion.ShapeUpdate)
            {
                wypY(Shape, true, true, false);
            }

            var sizingRect = SizingRect;
            bool rotated90 = sizingRect.Rotation.IsAngle90();
            bool rotated270 = sizingRect.Rotation.IsAngle270();
            bool rotatedSideways = rotated90 | rotated270;
            bool oddWidth = sizingRect.Width.IsOdd();
            bool oddHeight = sizingRect.Height.IsOdd();

            // The legacy line offsets depend on rotation and odd or even sizes, so the line stays
            // on the same pixel row or column after the upgrade.
            Point location;
            switch (LegacyType)
            {
                // The rounded legacy kind (RoundedRectangle in the readable twin).
                case VectorLegacyType.RoundedFlowShape:
                    double ratio;
                    if (Shape != Quaratia.Platform.Shape.StackedRect)
                    {
                        ratio = 0.15;
                    }
                    else
                    {
                        ratio = 0.1;
                    }
                    CornerRadius = Math.Min(sizingRect.Height, sizingRect.Width) * ratio;
                    break;
                case VectorLegacyType.HorizontalLine:
                    location = sizingRect.Location + new Point(0, Math.Ceiling(5 - BorderWidth / 2));
                    if (rotatedSideways)
                    {
                        if (BoxModel == default)
                        {
                            if (!oddHeight)
                            {
                                location = location + new Point(0, -1);
                                if (oddWidth & rotated90)
                                {
                                    location = location + new Point(1, 0);
                                }
                            }
                            bool shiftLeft = oddHeight ? !oddWidth : false;
                            if (shiftLeft & rotated90)
                            {
                                location = location + new Point(-1, 0);
                            }
                        }
                        else
                        {
                            if (oddWidth & oddHeight)
                            {
                                location = location + new Point(0, 1);
                            }
                            if (!oddWidth && !oddHeight)
                            {
                                location = location + new Point(0, -1);
                            }
                        }
                    }
                    q0h3(location, false, true);
                    break;
                case VectorLegacyType.VerticalLine:
                    location = sizingRect.Location + new Point(Math.Ceiling(5 - BorderWidth / 2), 0);
                    if (rotatedSideways)
                    {
                        if (BoxModel == default)
                        {
                            if (!oddWidth)
                            {
                                location = location + new Point(-1, 0);
                                if (rotated90)
                                {
                                    location = location + new Point(0, 1);
                                }
                            }
                        }
                        else
                        {
                            if (oddWidth & oddHeight)
                            {
                                location = location + new Point(1, 0);
                            }
                            if (!oddWidth && !oddHeight)
                            {
                                location = location + new Point(-1, 0);
                            }
                        }
                    }
                    q0h3(location, false, true);
                    break;
            }
            // The legacy marker is cleared so these adjustments run only once.
            LegacyType = VectorLegacyType.None;

            if (LmsG() < FileVersion.BorderVisibilityShapes)
            {
                UpgradeLegacyShape();
                // Legacy shapes that showed only one border become rectangles with a single
                // visible border side.
                switch (shape)
                {
                    case Quaratia.Platform.Shape.RoundedTop:
                        shape = Quaratia.Platform.Shape.Rectangle;
                        AdaptiveStyle(CurrentAdaptiveView).BorderVisibility = Quaratia.Platform.Position.TopFill;
                        break;
                    case Quaratia.Platform.Shape.RoundedBottom:
                        shape = Quaratia.Platform.Shape.Rectangle;
                        AdaptiveStyle(CurrentAdaptiveView).BorderVisibility = Quaratia.Platform.Position.BottomFill;
                        break;
                    case Quaratia.Platform.Shape.RoundedLeft:
                        shape = Quaratia.Platform.Shape.Rectangle;
                        AdaptiveStyle(CurrentAdaptiveView).BorderVisibility = Quaratia.Platform.Position.LeftFill;
                        break;
                    case Quaratia.Platform.Shape.RoundedRight:
                        shape = Quaratia.Platform.Shape.Rectangle;
                        AdaptiveStyle(CurrentAdaptiveView).BorderVisibility = Quaratia.Platform.Position.RightFill;
                        break;
                    default:
                        if (shape >= Quaratia.Platform.Shape.LegacyRectangleFirst && shape <= Quaratia.Platform.Shape.LegacyRectangleLast)
                        {
                            shape = Quaratia.Platform.Shape.Rectangle;
                        }
                        break;
                }
                Shape = ShapeGeometry.Build(SizingRect, CornerRadius, ref SmartInfo, Shape);
            }
            else if (LmsG() < FileVersion.ParagraphShape)
            {
                if (Shape == Quaratia.Platform.Shape.Paragraph)
                {
                    shape = Quaratia.Platform.Shape.Rectangle;
                }
                else if (Shape == Quaratia.Platform.Shape.SpeechBubbleLeft)
                {
                    Shape = ShapeGeometry.Build(SizingRect, CornerRadius, ref SmartInfo, Shape);
                }
            }

            if (LmsG() < FileVersion.ShapeUpdate)
            {
                UpgradeCurvePoints();
            }
            // Curve points are checked after any upgrade and before the path is refreshed.
            ValidateCurvePoints();
            RefreshPath(false);

            // A custom shape with no curve points falls back to a plain rectangle with the default
            // fill and no border.
            if (!vectorPoints.Any())
            {
                if (global::Quaratia.Platform.PlatformEnumExtensions.IsVector(Shape))
                {
                    Shape = Quaratia.Platform.Shape.Rectangle;
                    // The default fill is build C's (oJ2's default look: a solid gmHA fill).
                    Fill = new hxuX.Dxup(nxAg.NxAU.gmHA());
                    BorderWidth = 0;
                }
            }
        }

        // from VectorShape.4.cs
        /// <summary>
        /// Merges the given rectangles into one covering rectangle. Returns null for a null or
        /// empty list, and the single rectangle as-is for one entry.
        /// </summary>
        private SxqS.SxqM GetFullRect(List<SxqS.SxqM> rects)
        {
            if (rects == null || rects.Count == 0)
                return null;
            if (rects.Count == 1)
                return rects.First();

            // Uses four corners per rectangle, so a rotated input still contributes its true
            // extent.
            var points = new List<PointD>(rects.Count * 4);
            foreach (var rect in rects)
            {
                points.Add(rect.wChI());
                points.Add(rect.dCh9());
                points.Add(rect.QChL());
                points.Add(rect.LChf());
            }

            var minY = points.Min(p => p.Y);
            var maxY = points.Max(p => p.Y);
            var minX = points.Min(p => p.X);
            var maxX = points.Max(p => p.X);
            var width = maxX - minX;
            var height = maxY - minY;
            var area = width * height;

            int flipWidthAndHeight = 0;
            // The direction from the first to the last rectangle's center picks which diagonal of
            // the box is measured. When X and Y have the same sign, the top-left to bottom-right
            // diagonal is used; otherwise the top-right to bottom-left one.
            var dir = rects.Last().Center - rects.First().Center;
            var dirInQ1 = (dir.X > 0 == dir.Y > 0);
            // Starts as the box area and is replaced by the projected span only when that span is
            // smaller.
            var diagonalLength = area;
            PointD p1;
            PointD diagonalVector;
            PointD p2;
            if (dirInQ1)
            {
                p1 = new PointD(minX, minY);
                diagonalVector = new PointD(width, height);
                p2 = new PointD(maxX, maxY);
            }
            else
            {
                p1 = new PointD(maxX, minY);
                diagonalVector = new PointD(-width, height);
                p2 = new PointD(minX, maxY);
            }

            var projections = points.Select(p => GetProjectionOrTangent(p, p1, diagonalVector)).ToList();

            // Both limits start at zero, so the span always includes the diagonal's start point
            // p1.
            var projMin = 0.0;
            var projMax = 0.0;
            foreach (var projection in projections)
            {
                projMin = Math.Min(projMin, projection);
                projMax = Math.Max(projMax, projection);
            }
            // Compares a projected length against an area. For a 10 by 10 box the area is 100, so
            // any span under 100 switches to the rotated result.
            if ((projMax - projMin) < area)
            {
                flipWidthAndHeight = 1;
                diagonalLength = projMax - projMin;
            }
            var bRect = new Rect(minX, minY, width, height);
            if (flipWidthAndHeight != 0)
            {
                // Builds a rectangle along the chosen diagonal, with 2 as the width passed in,
                // instead of the axis-aligned box.
                return SxqS.SxqM.MWyp(p2, p1, diagonalLength, 2, projMax, projMin, false);
            }
            return new SxqS.SxqM(bRect, 0.0);
        }

        /// <summary>
        /// The signed distance of point from the line through origin along direction, times the
        /// direction's length (the cross product of point - origin with direction). A span of
        /// these values is the area of the box along the line, and its middle over the length is
        /// the box's offset from the line, as SxqM.MWyp takes them.
        /// </summary>
        private static double GetProjectionOrTangent(PointD point, PointD origin, PointD direction)
        {
            return (point - origin) ^ direction;
        }

        /// <summary>
        /// The fallback decision is recomputed only for root attributes. Any other call returns the
        /// value cached from the last root call.
        /// </summary>
        internal override bool NeedsImage(bool rootAttrs, cBB.QBo rendererServices)
        {
            if (rendererServices.HasImageOverride(EmsJ()))
            {
                return true;
            }
            if (rootAttrs)
            {
                // Pre7 box models and non-rectangle shapes always need an image.
                if (BoxModel == BoxModel.Pre7 || Shape != Quaratia.Platform.Shape.Rectangle)
                {
                    t1xF = true;
                }
                else
                {
                    t1xF = DoesShapeHaveDoodads(NeedsImageFallback);
                }
            }
            return t1xF;
        }


        // from VectorShape.8.cs
        private void UpdateBrokenLinkFolderHook()
        {
            if (ReferencePagePackageInfo != null)
            {
                ReferencePagePackageInfo.AmhL(FolderOnNameChanged);
            }
            else if (ReferenceFolder != null)
            {
                ReferenceFolder.AddChangedHandler(FolderOnNameChanged);
            }
        }


        public override string StyleTypeName
        {
            get
            {
                return GetStyleTypeName(Shape, LegacyType) ?? base.StyleTypeName;
            }
        }

        private void GenerateSpecialShape(Shape previousShape)
        {
            // ApplyCustomizations may return another kind and may replace the geometry descriptor
            // through the ref argument. Assigning it back through the Shape setter re-enters that
            // setter; when the kind is unchanged, the equality check ends the recursion.
            Shape = PathGeometryDescriptor.ApplyCustomizations(SizingRect, CornerRadius, ref SmartInfo, Shape);
            // The previous kind is checked too, so special text is regenerated when a shape leaves
            // a special kind as well as when it enters one.
            if (global::Quaratia.Platform.PlatformEnumExtensions.IsRoundedPointShape(Shape) || global::Quaratia.Platform.PlatformEnumExtensions.IsRoundedPointShape(previousShape))
            {
                GenerateSpecialTextShape();
            }
        }

        private static string GetStyleTypeName(Shape shape, VectorLegacyType type)
        {
            switch (type)
            {
                // Image and icon legacy types take priority over the shape kind and always use the
                // icon style type.
                case VectorLegacyType.Image:
                case VectorLegacyType.Icon:
                    return StringTable.Get(307840);
            }
            switch (shape)
            {
                case Shape.HorizontalLine:
                    return StringTable.Get(307768);
                case Shape.VerticalLine:
                    return StringTable.Get(307700);
                case Shape.Paragraph:
                    return StringTable.Get(213488);
                case Shape.H1:
                    return StringTable.Get(309640);
                case Shape.H2:
                    return StringTable.Get(309688);
                case Shape.H3:
                    return StringTable.Get(309736);
                case Shape.H4:
                    return StringTable.Get(309784);
                case Shape.H5:
                    return StringTable.Get(309832);
                case Shape.H6:
                    return StringTable.Get(309880);
                default:
                    // Icon group and icon frame lie inside the icon kind range but are excluded,
                    // so they fall back to the default style type.
                    if (shape >= Shape.FirstIconShape && shape <= Shape.LastIconShape && shape != Shape.IconGroup && shape != Shape.IconFrame)
                    {
                        return StringTable.Get(307840);
                    }
                    return StringTable.Get(16710);
            }
        }


        internal Rect GetLogicalOuterRectangle()
        {
            double width = Width;
            double height = Height;
            switch (Shape)
            {
                case Shape.Drop:
                    // The drop's body rectangle is given in unit coordinates, as fractions of
                    // width and height: for example, a 100 by 200 shape maps (0, 0.3, 1, 0.7) to
                    // (0, 60, 100, 140).
                    return ApplyRotationToLogicalOuterRectangle(new Rect(0d, 0.3, 1d, 0.7), width, height);
                case Shape.DropUpsideDown:
                    return ApplyRotationToLogicalOuterRectangle(new Rect(0d, 0d, 1d, 0.7), width, height);
                case Shape.SpeechBubbleRight:
                    if (SmartInfo is Shapes.Speech.SpeechBubble geometry)
                    {
                        return ApplyRotationToLogicalOuterRectangle(geometry.Bounds, width, height);
                    }
                    return new Rect(0d, 0d, width, height);
                case Shape.Pie:
                    {
                        // The minimums start at 1 and the maximums at 0, so the loop narrows them
                        // to the extent of the pie's path points within the unit square. If there
                        // are no points, the width and height come out as -1.
                        double minY = 1d;
                        double maxY = 0d;
                        double minX = 1d;
                        double maxX = 0d;
                        foreach (PointD current in GenerateVectorPoints(null, 0d).SelectMany(path => path.Select(node => node.Mm7B)))
                        {
                            minY = System.Math.Min(minY, current.Y);
                            maxY = System.Math.Max(maxY, current.Y);
                            minX = System.Math.Min(minX, current.X);
                            maxX = System.Math.Max(maxX, current.X);
                        }
                        return ApplyRotationToLogicalOuterRectangle(new Rect(minX, minY, maxX - minX, maxY - minY), width, height);
                    }
                default:
                    return new Rect(0d, 0d, width, height);
            }
        }

        public global::Quaratia.RectD PaddingForText()
        {
            Rect outerRectangle = GetLogicalOuterRectangle();
            // The outer rectangle's offsets from each edge are added to the padding. For a
            // 100-wide shape whose outer rect spans from 10 to 90, the left padding grows by 10
            // and the right padding by 100 - 90 = 10.
            return new global::Quaratia.RectD(PaddingLeft + outerRectangle.Left, PaddingTop + outerRectangle.Top, PaddingRight - outerRectangle.Right + Width, PaddingBottom - outerRectangle.Bottom + Height);
        }

        private Rect ApplyRotationToLogicalOuterRectangle(Rect paddedRect, double actDocWidth, double actDocHeight)
        {
            // Only the difference between shape rotation and text rotation matters. When it is
            // near zero, within 1e-5, the rectangle is simply scaled to document units.
            double num = Rotation - TextRotation;
            if (global::Utilities.Numerics.NumericExtensions.IsZero(num, 1e-05))
            {
                return new Rect(paddedRect.Left * actDocWidth, paddedRect.Top * actDocHeight, paddedRect.Width * actDocWidth, paddedRect.Height * actDocHeight);
            }
            PointD center = paddedRect.Center;
            double x = center.X * actDocWidth;
            center = paddedRect.Center;
            PointD point = new PointD(x, center.Y * actDocHeight);
            PointD pivot = new PointD(0.5 * actDocWidth, 0.5 * actDocHeight);
            // Only the centre is rotated about the shape's middle, and the rectangle is moved by
            // that offset; its size stays unrotated.
            PointD offset = exQj.dxQC.CmrH(point, pivot, num) - point;
            return new Rect(paddedRect.Left * actDocWidth + offset.X, paddedRect.Top * actDocHeight + offset.Y, paddedRect.Width * actDocWidth, paddedRect.Height * actDocHeight);
        }

        public IEnumerable<SmartPoint> SmartPoints
        {
            get
            {
                return qxu8.vxua.GetSmartControlPointsForShape(Shape);
            }
        }

        public void UpdatePoint(SmartPoint point, PointD finalLocation, qxu8.vxua anyPathGeometry = null)
        {
            // The descriptor is updated first, and SizingRect is read afterwards so that it
            // reflects the moved point. previousRect therefore already holds the post-move sizing
            // rect, which SetInnerRect uses below.
            SmartInfo.MoveSmartPoint(point, finalLocation, anyPathGeometry);
            nxqb.IPointQuad previousRect = SizingRect;
            if (Shape == Shape.Pie)
            {
                nxqb.IPointQuad sizingRect = SizingRect;
                // Re-applying the same size and location makes the pie refresh its layout against
                // the geometry it just changed.
                G0hG(sizingRect.Size, false, true);
                q0h3(sizingRect.Location, false, true);
                GenerateSpecialTextShape();
            }
            else if (point == SmartPoint.SpeechNotchPoint)
            {
                // For the speech notch, the paths are rebuilt in the previous rect and mapped into
                // the inner rect with extrapolation, since the notch can lie outside the body.
                List<List<CxA6.lxAZ>> paths = GenerateVectorPoints(previousRect, 0d);
                foreach (List<CxA6.lxAZ> item in paths)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        item[i] = TransformToInnerRectValueExtrapolative(item[i]);
                    }
                }
                SetVectorPoints(paths);
            }
            SetInnerRect(SizingRect, previousRect);
            if (point == SmartPoint.SpeechNotchPoint)
            {
                // Text stays locked in place for a direct user drag, when no geometry is supplied,
                // and is unlocked when another geometry drives the move.
                LockTextLocation = anyPathGeometry == null;
                GenerateSpecialTextShape();
            }
            InvalidateArea();
        }

        public void ResetAnchor(SmartPoint anchorPoint)
        {
            // Only a notch move repositions the anchors; other points are ignored.
            if (anchorPoint != SmartPoint.SpeechNotchPoint)
            {
                return;
            }
            // This cast assumes the descriptor is a speech bubble; any other descriptor throws an
            // InvalidCastException.
            Shapes.Speech.SpeechBubble pathDescriptor = (Shapes.Speech.SpeechBubble)SmartInfo;
            PointD notchPoint = pathDescriptor.JWBG[SmartPoint.SpeechNotchPoint];
            PointD point = SmartInfo.JWBG[SmartPoint.SpeechAnchor1];
            PointD point2 = SmartInfo.JWBG[SmartPoint.SpeechAnchor2];
            PointD originalPoint = point;
            PointD originalPoint2 = point2;
            Direction direction = pathDescriptor.GetAnchorSide(true);
            Direction direction2 = pathDescriptor.GetAnchorSide(false);
            // Each anchor is pushed outside the body rectangle relative to the notch. The
            // direction it ends up facing is then used to clamp both anchors together.
            NotchGeometry.ClampPointOutsideOrthoRectangle(pathDescriptor.Bounds, notchPoint, ref point, ref direction);
            NotchGeometry.ClampPointOutsideOrthoRectangle(pathDescriptor.Bounds, notchPoint, ref point2, ref direction2);
            Rect rect = Rect;
            Rect cornerRect = SmartInfo.lWB3(SmartPoint.SpeechAnchor1, pathDescriptor.GetNotchSide(), rect, CornerRadius);
            // The corner path rectangle is turned into fractions of the shape rect so it can be
            // used with Affine on unit coordinates.
            Rect relativeRect = new Rect(cornerRect.Location / rect.Size, cornerRect.Size / rect.Size);
            point = relativeRect.RChr() * point;
            point2 = relativeRect.RChr() * point2;
            NotchGeometry.ClampPointsFollowingDirection(direction, direction2, pathDescriptor.Bounds, Rect, ref point, ref point2);
            // Only anchors that actually moved are written back and propagated, which avoids
            // needless path and render work.
            if (originalPoint != point)
            {
                SmartInfo.JWBG[SmartPoint.SpeechAnchor1] = point;
                UpdatePoint(SmartPoint.SpeechAnchor1, point);
            }
            if (originalPoint2 != point2)
            {
                SmartInfo.JWBG[SmartPoint.SpeechAnchor2] = point2;
                UpdatePoint(SmartPoint.SpeechAnchor2, point2);
            }
            LockTextLocation = false;
        }

        private void SetInnerRect(nxqb.IPointQuad currentRect, nxqb.IPointQuad previousRect)
        {
            if (Shape == Shape.SpeechBubbleRight)
            {
                Shapes.Speech.SpeechBubble pathDescriptor = (Shapes.Speech.SpeechBubble)SmartInfo;
                pathDescriptor.Bounds = TransformToInnerRectValue(pathDescriptor.Bounds, currentRect, previousRect);
            }
            // The keys are copied before the loop because the dictionary is written to while it is
            // being iterated.
            foreach (SmartPoint key in SmartControlPoints.Keys.ToList())
            {
                SmartControlPoints[key] = TransformToInnerRectValue(SmartControlPoints[key], currentRect, previousRect);
            }
        }

        /// <summary>
        /// A path node given in unit coordinates of the shape, placed in the speech bubble's body
        /// (its Bounds, also in unit coordinates of the shape): 0 and 1 land on the body's edges.
        /// Values outside 0 to 1 are carried on past those edges rather than clamped, so the notch,
        /// which lies outside the body, keeps its place relative to it. Missing handles (NaN)
        /// stay missing, and a shape without a speech bubble descriptor keeps the node as it is.
        /// </summary>
        private CxA6.lxAZ TransformToInnerRectValueExtrapolative(CxA6.lxAZ node)
        {
            if (!(SmartInfo is Shapes.Speech.SpeechBubble pathDescriptor))
            {
                return node;
            }
            Rect inner = pathDescriptor.Bounds;
            Func<PointD, PointD> toInner = point => point.IsNaN() ? point : new PointD(inner.Left + point.X * inner.Width, inner.Top + point.Y * inner.Height);
            return new CxA6.lxAZ(toInner(node.Mm7B), toInner(node.ym7J), toInner(node.Gm7u), node.HigherSegmentExists);
        }

        /// <summary>
        /// Lays the text out again after the geometry of a special shape (speech bubble, pie, drop)
        /// changed, so the text follows the shape's body; PaddingForText gives the output the same
        /// body. The rect itself is kept (no remeasure), only the text panel is placed again.
        /// </summary>
        private void GenerateSpecialTextShape()
        {
            UpdateRect(false);
        }

        private Rect TransformToInnerRectValue(Rect rect, nxqb.IPointQuad currentRect, nxqb.IPointQuad previousRect)
        {
            RectU.GetOffsetAndScale(currentRect, previousRect, out PointD offset, out PointD scale);
            // GetOffsetAndScale yields a relative scale, so 1 is added to get the factor: a scale
            // of 0.5 multiplies coordinates by 1.5.
            double left = TransformCoordinate(rect.Left, offset.X, 1d + scale.X);
            double right = TransformCoordinate(rect.Right, offset.X, 1d + scale.X);
            double top = TransformCoordinate(rect.Top, offset.Y, 1d + scale.Y);
            double bottom = TransformCoordinate(rect.Bottom, offset.Y, 1d + scale.Y);
            return new Rect(left, top, right - left, bottom - top);
        }

        private PointD TransformToInnerRectValue(PointD point, nxqb.IPointQuad currentRect, nxqb.IPointQuad previousRect)
        {
            RectU.GetOffsetAndScale(currentRect, previousRect, out PointD offset, out PointD scale);
            return new PointD(TransformCoordinate(point.X, offset.X, 1d + scale.X), TransformCoordinate(point.Y, offset.Y, 1d + scale.Y));
        }

        /// <summary>
        /// A coordinate given as a fraction of the previous rect, as a fraction of the current one:
        /// scaled by the size factor, then moved by the offset.
        /// </summary>
        private static double TransformCoordinate(double value, double offset, double factor)
        {
            return value * factor + offset;
        }

        // from VectorShape.4.cs
        /// <summary>
        /// Runs the check under every style state in turn, applying each state and updating layout
        /// first. Afterwards it restores the null state and updates again if anything was changed.
        /// </summary>
        private bool DoesShapeHaveDoodads(Func<bool> fallback)
        {
            bool result = false;
            bool updateIsNeeded = false;
            if (RFO.SF0.AdaptiveViews(this).Any())
            {
                updateIsNeeded = true;
                foreach (var item in RFO.SF0.AdaptiveViews(this))
                {
                    B00k(item);
                    Update(Qwt.awv.Normal(CurrentAdaptiveView, false, false, false, true));
                    // A state that leaves the shape unplaced is skipped.
                    if (Placed && CheckFallback(fallback, ref updateIsNeeded))
                    {
                        result = true;
                        break;
                    }
                }
                B00k(null);
            }
            else
            {
                result = CheckFallback(fallback, ref updateIsNeeded);
            }
            if (updateIsNeeded)
            {
                Update(Qwt.awv.Normal(CurrentAdaptiveView, false, false, false, true));
            }
            return result;
        }

        /// <summary>
        /// Checks the normal state first, then each alternate interaction state that has a local
        /// style. It always ends by returning to the Normal state.
        /// </summary>
        private bool CheckFallback(Func<bool> fallback, ref bool updateIsNeeded)
        {
            if (fallback())
            {
                return true;
            }

            foreach (var state in IxStyleStates.Alternates.Where(alternate => V0Ml(alternate, CurrentAdaptiveView)))
            {
                updateIsNeeded = true;
                SetStateStyle(state);
                if (fallback())
                {
                    SetStateStyle(IxStyleState.Normal);
                    return true;
                }
            }

            SetStateStyle(IxStyleState.Normal);
            return false;
        }

        private bool NeedsImageFallback()
        {
            if (UsesAdvancedStyle())
            {
                return true;
            }
            // Without an image, the corner, fill and border checks below are not reached.
            BmV.ImageAsset image = Image;
            if (image.IsEmpty())
            {
                return false;
            }
            if (!CornerRadius.IsZero(1e-05))
            {
                return true;
            }
            if (!(Fill is hxuX.Dxup))
            {
                return true;
            }
            // Borders of 1.01 or wider need the fallback.
            return !(BorderWidth < 1.01);
        }

        /// <summary>
        /// When checkForComplex is false, returns the last computed result without recomputing it.
        /// </summary>
        public bool GenerateCompoundForStyle(bool checkForComplex)
        {
            if (!checkForComplex)
            {
                return x1xs;
            }
            var states = RFO.SF0.J0xZ(this);
            if (Quaratia.Platform.Controls.CapabilitiesHelper.LineEnds(Capabilities))
            {
                bool hasDrawableEnds = DoesShapeHaveDoodads(HasDrawableLineEnds);
                o1x9 = hasDrawableEnds || DoesShapeHaveDoodads(HasLineEnds);
                if (o1x9 && global::Quaratia.Platform.PlatformEnumExtensions.IsLine(Shape))
                {
                    double size = Math.Max(Math.Min(Height, Width), BorderWidth);
                    // Thin lines with ends go to the fallback. With drawable ends the cutoff is
                    // 15.5, otherwise 4.5. The size used is the larger of the border width and the
                    // smaller dimension.
                    if (hasDrawableEnds && size < 15.5 || size < 4.5)
                    {
                        x1xs = true;
                        ClearCachedImage();
                        return true;
                    }
                }
            }
            x1xs = IsPlainVector();
            if (x1xs)
            {
                ClearCachedImage();
                foreach (var state in states)
                {
                    using (O0MG(IxStyleState.Normal, state, true, false))
                    {
                        if (!Placed)
                        {
                            continue;
                        }
                        var shadow = OuterShadow;
                        double offsetY = 0.0;
                        double offsetX = 0.0;
                        if (shadow.On)
                        {
                            offsetY = shadow.OffsetY;
                            offsetX = shadow.OffsetX;
                        }
                        // Only the first placed state is measured, because of the break below. If
                        // the summed padded piece area exceeds 30% of the shadow-extended area,
                        // plain vector output is turned off. For example, with a 100 by 100 shape
                        // and no shadow, pieces totalling more than 3000 switch it off.
                        double area = (Height + offsetY) * (Width + offsetX);
                        double longerDimension = Math.Max(offsetY, offsetX);
                        if (AllCompoundRectangles.Sum(r => GetPaddedArea(r.RCh7(), longerDimension)) / area > 0.3)
                        {
                            x1xs = false;
                        }
                        break;
                    }
                }
            }
            return x1xs;
        }

        /// <summary>
        /// Drops the drawing caches built from the points and measures the compound pieces again,
        /// so AllCompoundRectangles, which the compound output reads right after the decision,
        /// matches the current geometry.
        /// </summary>
        private void ClearCachedImage()
        {
            cachedPolyLines = null;
            cachedPath = null;
            CompoundVectorBounds();
        }

        /// <summary>
        /// A vector shape can be drawn as pieces of its outline only when it has a path of at
        /// least two points and a border that shows: a width above zero and a paint that is not
        /// transparent.
        /// </summary>
        private bool IsRenderableVector()
        {
            if (vectorPoints == null || !vectorPoints.Any(path => path.Count > 1))
            {
                return false;
            }
            return BorderWidth > 0d && BorderFill != null && !BorderFill.IsTransparent;
        }

        /// <summary>
        /// Styles a plain box can't show without an image: an inner shadow, or a visible border
        /// whose paint is not a single colour.
        /// </summary>
        private bool UsesAdvancedStyle()
        {
            if (InnerShadow.On)
            {
                return true;
            }
            return BorderWidth > 0d && BorderFill != null && !(BorderFill is hxuX.Dxup);
        }

        private bool IsPlainVector()
        {
            if (Shape != Quaratia.Platform.Shape.Vector)
            {
                return false;
            }
            if (!IsRenderableVector())
            {
                return false;
            }
            return !DoesShapeHaveDoodads(IsFilledOrRotated);
        }

    }
}
