using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Core;
using Quaratia.Data;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using Quaratia.Utility;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using RectangleD = gxqi.Qxqy;
using SizingRect = nxqb.IPointQuad;
using PathCurve = lxqe.mxqK;
using Line = Oxq5.Axqg;
using LineSegment = NxqP.txql;
using ShapeVarBlocker = global::Strokes.StrokePen;

namespace Quaratia.DocumentModel.Objects
{
    // Members of the readable connector half Connector.2.cs, and GetConnectorHandlesBounds of
    // Connector.4.cs with its end handle bounds.
    public partial class Connector
    {
        // from Connector.2.cs
        private void Rylf()
        {
            if (ConnType.p1Rb())
                SetOverriddenMiddlePoint(MiddlePoint);
        }

        public override void Move(Point offset, IEnumerable<YJv.oJ2> coll, bool editAllAdaptive = false, bool blockReflow = false, bool updateInvalidate = true)
        {
            // Reflow is suppressed for the whole move only when both flags are set; the disposable
            // restores the previous state on exit, even if an exception is thrown.
            bool blocked = DyaS && blockReflow;
            if (blocked)
                SetFlag(false);
            using (blocked ? new Quaratia.Utils.DisposableAction(() => SetFlag(true)) : null)
            {
                // The points are captured before detaching, because detaching an end can change
                // how StartPoint and EndPoint are resolved.
                var oldStartPoint = StartPoint;
                var oldEndPoint = EndPoint;

                // An end stays attached only when its shape moves in the same batch; otherwise the
                // end is detached and shifted by the offset on its own.
                if (StartObj == null || !coll.Contains(StartObj))
                {
                    qylv();
                    StartPoint = oldStartPoint + offset;
                }

                if (EndObj == null || !coll.Contains(EndObj))
                {
                    Vyln();
                    EndPoint = oldEndPoint + offset;
                }

                // Non-curved connector types do not keep a middle point, so it is reset here
                // before any branch below would shift it.
                if (!ConnType.p1Rb())
                {
                    MiddlePoint = Point.NaN;
                }
                
                // With auto reflow in the editor the route is rebuilt later, so shifting pivots or
                // segments here would be overwritten.
                if (AutoReflowInEditor)
                {
                    // no-op
                }
                else if (ConnType.p1Rb())
                {
                    MiddlePoint += offset;
                }
                else if (IsOrthogonal)
                {
                    EndPivot += offset;
                    StartPivot += offset;

                    foreach (var s in segments)
                    {
                        s.FromPoint += offset;
                        s.ToPoint += offset;
                    }

                    // Runs after all segments are shifted, so the derived state is computed from
                    // the final positions.
                    HandleDesendants();
                }
                
                // Intersection caches depend on the old geometry and are refreshed after every
                // move, including the auto reflow case.
                Intersections.DetachFromOthers();
                Intersections.Calculate();
            }
        }

        public void fyle(Size size)
        {
            // Both points are read before either is written, so setting one end cannot affect the
            // value read for the other.
            var endPt = EndPoint;
            var startPt = StartPoint;
            EndPoint = new Point(endPt.X + size.Width, endPt.Y + size.Height);
            StartPoint = new Point(startPt.X + size.Width, startPt.Y + size.Height);
            if (IsOrthogonal)
            {
                EndPivot += size;
                StartPivot += size;
                foreach (var s in segments)
                {
                    s.FromPoint = (Point)s.FromPoint + size;
                    s.ToPoint = (Point)s.ToPoint + size;
                }
                HandleDesendants();
                Intersections.DetachFromOthers();
            }
        }

        private void kylW(object s, EventArgs e)
        {
            // The old label area is invalidated inside the guard scope; the rest of the update
            // runs after the guard has been released.
            using (Ayl0())
                D0ht(new RectangleD[] { InvalidRect(true) });

            BatchInitializeSegments(eVaz.mVap.nVDP(this), true);
            Rylf();
            if (ConnType.Line())
                HandleDesendants();
        }

        public override SizingRect SizingRect
        {
            get
            {
                if (ConnType.Line())
                    return GetLineBoundingBox(3);

                if (ConnType.p1Rb())
                    return (SizingRect)(ryla().VCxa() + 3);
                
                // The hit area grows to at least half the border width, so thick lines stay
                // selectable and thin ones keep a minimum of 3.
                return (SizingRect)exQj.dxQC.sm6X(GetSegmentRectangles(global::MathUtilities.MathExtensions.Max(3, BorderWidth / 2)));
            }
        }

        private RectangleD wylX()
        {
            // A connector with no text has no label area, and callers then skip the label clearing
            // step.
            if (global::MelsaVan.StringExtensions.IsEmpty(Text))
                return RectangleD.rWyH;

            var txtSize = AttributedString.tv49(LineHeightOptions.Browser);

            var rlms = RichTextPanel.RectInDiagram;
            // The label box is capped at the panel width plus a 20 margin and is centred in the
            // panel. A 60-wide text in a 100-wide panel gives width 80 and xOffset 10. The box is
            // then raised by 5 and made 10 taller.
            var width = Math.Min(txtSize.Width, rlms.Width) + 20;
            var xOffset = (rlms.Width - width) / 2;
            rlms.Width = width;

            return rlms + new Point(xOffset, -5) + new Size(0, 10);
        }

        public IEnumerable<SizingRect> GeneratorRectangles()
        {
            // Orthogonal routes pad by 4 plus half the border width and non-orthogonal ones by 1
            // plus half, both rounded up. A border of 3 gives 6 and 3.
            var enumerable = IsOrthogonal 
                ? GetSegmentRectangles(System.Math.Ceiling(4 + 0.5 * BorderWidth)).Concat(GetSegmentEndpoints()).Cast<SizingRect>()
                : NonOrthogonalPaths(System.Math.Ceiling(1 + 0.5 * BorderWidth)).Cast<SizingRect>().Concat(NonOrthogonalArrowRects);

            return enumerable;
        }

        private IEnumerable<SxqS.SxqM> NonOrthogonalArrowRects
        {
            get
            {
                // Arrow rectangles are cached and rebuilt only while the dirty flag is set. Index
                // 0 is the start end and index 1 is the end end, which uses the reversed curve.
                if (geometryDirty)
                {
                    PathCurve anyline = ConnType == ConnectorType.SimpleCurve
                        ? ryla()
                        : new LineSegment(StartPoint, EndPoint);

                    directSegments[0] = LineEnds.fWDR != ArrowStyle.None ? TxAj.LxAC.WmDB(anyline, LineEnds.fWDR, BorderWidth) : null;
                    directSegments[1] = LineEnds.fWDx != ArrowStyle.None ? TxAj.LxAC.WmDB(anyline.SCxP(), LineEnds.fWDx, BorderWidth) : null;
                    geometryDirty = false;
                }
                // An end with no arrow style leaves a null slot, and those slots are filtered out
                // here.
                return directSegments.Where(arrowRect => arrowRect != null);
            }
        }

        public override void RenderInvisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext rctx)
        {
            // In this pass only hidden objects are masked, so there is nothing to draw unless
            // masking is requested.
            if (!rctx.MaskHiddenObjects)
                return;
            
            if (IsStateVisible())
                return;
            
            if (IsOrthogonal)
            {
                foreach (var q in GetHitRects())
                    i0hX(rctx.z0uW(), DiagramObject.J0s1, q.RCh7());
            }
            else
            {
                var shpVarB = new ShapeVarBlocker(DiagramObject.J0s1, BorderWidth);
                if(ConnType.Line())
                    hyll(rctx.z0uW(), shpVarB, RectangleD.rWyH);
                else
                    dylK(rctx.z0uW(), shpVarB, RectangleD.rWyH);
            }
        }

        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context)
        {
            var renderTarget = context.z0uW();
            using (var st = exQj.dxQC.km68(renderTarget, default(Point), double.NaN, double.NaN))
            {
                if (!IsStateVisible())
                {
                    var blocker = new ShapeVarBlocker(BorderFill.MCx1((SizingRect)new RectangleD(0, 0, 10, 10), false), BorderWidth);

                    blocker.e16L(LinePattern);

                    var rlms = wylX();
                    // When the label area is cleared directly, it is passed on as empty so the
                    // line drawing does not clip around it a second time.
                    if (!rlms.IsEmpty(false) && !context.IsForkedForMerge)
                    {
                        Wylu(renderTarget, rlms);
                        rlms = RectangleD.rWyH;
                    }

                    if (ConnType.Line())
                        hyll(renderTarget, blocker, rlms);
                    else if (ConnType.p1Rb())
                        dylK(renderTarget, blocker, rlms);
                    else if (!Moving && Intersections != null)
                    {
                        DrawPaths(BuildPath(), renderTarget, blocker, rlms);
                    }
                    else if (ConnType == ConnectorType.RoundedTurn)
                    {
                        DrawPaths(BuildRoundedPath(), renderTarget, blocker, rlms);
                    }
                    else
                    {
                        var points = GetPoints();
                        // With a nonzero border width the points are adjusted for the width before
                        // the segments are built.
                        if (global::MathUtilities.MathExtensions.IsOddMultiple(BorderWidth))
                            points = rxAc.PathData.GetBorderPoints(points, BorderWidth).ToArray();

                        var len = points.Length;
                        // Each pair of consecutive points becomes one segment, so n points give
                        // n-1 lines. The code assumes at least one point, since a length of 0
                        // would make the capacity negative.
                        var lines = new List<Line>(len - 1);
                        var last = 0;
                        for (int i = 1; i < len; i++)
                        {
                            lines.Add(new LineSegment(points[last], points[i]));
                            last = i;
                        }
                        DrawPaths(lines, renderTarget, blocker, rlms);
                    }
                }
            }

            base.Render(context);
        }

        private void dylK(Ix7j.jx7C renderTarget, ShapeVarBlocker shpVarB, RectangleD rlms)
        {
            var curve = ryla();
            if (!rlms.IsEmpty())
            {
                // A curve that fails either of these checks is drawn as a plain start-to-end line,
                // which avoids the label clipping on the curve.
                if (curve.kmnC() || curve.Smnb())
                {
                    var line = new LineSegment(curve.kWTe, curve.VWT5);
                    var lines = new List<Line>();
                    lines.Add(line);
                    DrawPaths(lines, renderTarget, shpVarB, rlms);
                    return;
                }

                Wylu(renderTarget, rlms);
            }

            connStyle.dW4s = SizingRect;
            connStyle.BWuc(e00q());
            connStyle.JWqP(shpVarB, renderTarget, curve);
        }

        private void hyll(Ix7j.jx7C renderTarget, ShapeVarBlocker shpVarB, RectangleD rlms)
        {
            var startPt = StartPoint;
            var endPt = EndPoint;
            var firstAligned = startPt.XEquals(endPt);
            var secondAligned = startPt.YEquals(endPt);
            var offset = Point.Zero;

            // When the line lies along one axis, it is shifted by half a pixel so that thin lines
            // fall on pixel centres instead of straddling two pixels.
            if (global::MathUtilities.MathExtensions.IsOddMultiple(BorderWidth))
            {
                if (firstAligned && !secondAligned)
                    offset = new Point(0.5, 0);
                else if (!firstAligned && secondAligned)
                    offset = new Point(0, 0.5);
            }

            var line = new LineSegment(startPt + offset, endPt + offset);
            var lines = new List<Line>();
            lines.Add(line);
            DrawPaths(lines, renderTarget, shpVarB, rlms);
        }

        /// <summary>
        /// The box around the straight line from StartPoint to EndPoint, grown by padding on every
        /// side. A line from (0,0) to (10,0) with padding 3 gives (-3,-3) with size 16 x 6.
        /// </summary>
        private RectangleD GetLineBoundingBox(double padding)
        {
            var startPt = StartPoint;
            var endPt = EndPoint;
            return new RectangleD(Math.Min(startPt.X, endPt.X) - padding, Math.Min(startPt.Y, endPt.Y) - padding,
                Math.Abs(endPt.X - startPt.X) + 2 * padding, Math.Abs(endPt.Y - startPt.Y) + 2 * padding);
        }

        private LxAn.xxAf ryla()
        {
            var controls = directOverriddenMiddlePointD;
            return new LxAn.xxAf(StartPoint, controls.FirstControlPoint, controls.SecondControlPoint, EndPoint, 0);
        }

        protected override void PropChangedInternal(uv8.Tvu<Quaratia.Constants.PName> dict, bool updateRtp = true)
        {
            DvI.Yv1.Nv10(r00O(), dict.TvPH());
            if (updateRtp)
                aylk();
            base.PropChangedInternal(dict, updateRtp);
        }

        public IEnumerable<nxqb.IPointQuad> GetConnectorHandlesBounds()
        {
            yield return GetStartHandleBounds();
            yield return GetEndHandleBounds();
        }

        /// <summary>
        /// The end handle is the 11-unit square of ConnectorEndAdorner centred on the end; as
        /// there, half the width truncates to 5, so the corner sits 5 up and left of the end.
        /// </summary>
        private SizingRect GetStartHandleBounds()
        {
            return (SizingRect)new RectangleD(StartPoint.X - 5, StartPoint.Y - 5, 11, 11);
        }

        private SizingRect GetEndHandleBounds()
        {
            return (SizingRect)new RectangleD(EndPoint.X - 5, EndPoint.Y - 5, 11, 11);
        }
    }
}
