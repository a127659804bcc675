/*
 * Rebuilds connector segment paths and turns them into drawable geometry. RerouteConnectors splits
 * the given connectors into groups. Orthogonal ones are checked with TryWithoutReflow, and the
 * remainder goes to RouteOrthogonalConnectors. That method gives ends accepted by IsVerticalAlign
 * a direct two-point path and sends the rest to ConnectorGrid.FindPaths. It then replaces each
 * connector's segments, calls Fit and optionally recomputes intersections. SingleReflow does the
 * same for one connector against a caller-supplied grid. On the drawing side, BuildRoundedPath and
 * BuildPath turn segments into path elements, and DrawPaths splits a single axis-aligned line
 * around a rectangle before stroking.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using LJz;
using eVaz;
using lLQ0;
using ConnectorPainter = TxAj.LxAC;
using CornerArc = Kxq3.kxqV;
using DoubleUtil = global::Utilities.Numerics.NumericExtensions;
using Graphics = Ix7j.jx7C;
using PathElement = Oxq5.Axqg;
using Pen = global::Strokes.StrokePen;
using Point = global::Geometry.Vector2D;
using Rect = gxqi.Qxqy;
using ShapeOutline = rxAc.PathData;
using StraightSegment = NxqP.txql;
using StrokeThickness = global::Quaratia.RectD;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Connector : RichTextObject
    {
        /// <summary>
        /// Non-orthogonal connectors are never routed here; at most their middle point is reset.
        /// </summary>
        static void RerouteConnectors(IEnumerable<Connector> connectors, Boolean redoIntersections)
        {
            // The input is enumerated several times below, so it is materialised once with lVD1
            // first.
            connectors = mVap.lVD1<Connector>(connectors);
            var orthogonalConnectors = new List<Connector>(mVap.Count(connectors));
            foreach (var connector in connectors)
            {
                if (connector.IsOrthogonal)
                {
                    orthogonalConnectors.Add(connector);
                }
                else if (G2e.a2K.hvRc(connector.ConnType))
                {
                    // A non-orthogonal connector whose ConnType fails G2e.a2K.hvRc is left
                    // entirely untouched.
                    connector.InitiateMiddlePoint();
                }
            }
            // The predicate calls TryWithoutReflow on orthogonal connectors, so building this list
            // can set Moving, Initialized, intersections or segments on them as a side effect;
            // connectorList holds those the predicate selects.
            var connectorList = mVap.lVD1<Connector>(mVap.CVkx<Connector>(orthogonalConnectors,
                                                                            connector => !connector.TryWithoutReflow(redoIntersections)));

            if (mVap.owv(connectorList))
            {
                return;
            }

            // Every connector handed on here is rerouted from scratch, so connectors already
            // handled by TryWithoutReflow are kept out of this call.
            RouteOrthogonalConnectors(redoIntersections, connectorList);
        }

        /// <summary>
        /// Callers must pass a list that has already been materialised, because it is iterated
        /// twice: once to split direct and routed connectors and once to rebuild segments.
        /// </summary>
        static private void RouteOrthogonalConnectors(Boolean redoIntersections, List<Connector> connectorList)
        {
            var degenerateConnectors =
                new List<Connector>();

            var simplifiedConnections =
                new Dictionary<Guid, List<Point>>();
            foreach (var connector in connectorList)
            {
                // The old area is invalidated before any geometry changes, so the region the
                // connector covered before rerouting is repainted.
                connector.InvalidateArea();
                // Connectors whose ends IsVerticalAlign accepts skip the grid and get a direct two-point
                // path. Only the others are sent to the grid router.
                if (connector.IsVerticalAlign(connector.StartPoint, connector.EndPoint))
                {
                    // Entries are keyed by EmsJ(); two connectors with the same key would leave
                    // only the later path.
                    simplifiedConnections[connector.EmsJ()] = new List<Point>
                        {connector.StartPoint, connector.EndPoint};
                }
                else
                {
                    degenerateConnectors.Add(connector);
                }
            }

            var queries = mVap.lVD1<ConnectorGrid.Query>(mVap.Select<Connector, ConnectorGrid.Query>(degenerateConnectors, c => new ConnectorGrid.Query
            {
                Start = c.StartPoint,
                StartSide = c.AssignedStartPointDirection,
                End = c.EndPoint,
                EndSide = c.AssignedEndPointDirection,
                Id = c.EmsJ(),
                StartObject = c.StartObj,
                EndObject = c.EndObj
            }));
            // The grid is built from the whole list, including connectors that take a direct path,
            // though only the queries of the others are routed on it.
            var grid = DiagramObjectExtensions.CommonDiagram(connectorList);

            var routedPaths = ConnectorGrid.FindPaths(grid, queries, default(Point));
            // Direct paths are merged into the router's result so the loop below can look up every
            // connector by EmsJ().
            foreach (var key in simplifiedConnections.Keys)
            {
                // If the router also returned a path for one of these keys, the direct path
                // overwrites it.
                routedPaths[key] = simplifiedConnections[key];
            }

            foreach (var connector in connectorList)
            {
                // Intersections are cleared before the segments are rebuilt and recomputed only
                // after Fit has run.
                if (redoIntersections)
                {
                    // Detaching happens while the old segments still exist, before they are
                    // disposed below.
                    connector.Intersections.DetachFromOthers();
                }

                // With this flag set, a later TryWithoutReflow on this connector returns false, so
                // it keeps being rerouted until something clears the flag.
                connector.AutoReflowInEditor = true;

                // clear existing connector segments
                foreach (var segment in connector.segments)
                {
                    segment.Dispose();
                }
                connector.segments.Clear();
                connector.Cya8 = ELQe.ULf1(333706);

                // create new segments
                var path = routedPaths[connector.EmsJ()];
                // A path of n points yields n-1 segments, each running from path[i] to path[i+1];
                // for example, 4 points give 3 segments, and a single-point path gives none.
                for (int i = 0; i < path.Count - 1; i++)
                {
                    connector.segments.Add(new ConnectorSegment(connector.Vmsi(),
                                                             path[i],
                                                             path[i + 1]));
                }

                // Fit runs before intersections are calculated, so the calculation sees the new
                // fitted geometry.
                connector.Fit();

                if (redoIntersections)
                {
                    connector.Intersections.Calculate();
                }

                connector.HandleDesendants();
            }
        }

        /// <summary>
        /// Single-connector form of the routing loop above, using the given grid instead of one
        /// built from a connector list. Unlike the batch path, it neither invalidates the area nor
        /// touches intersections.
        /// </summary>
        public void SingleReflow(ConnectorGrid grid)
        {
            // This is evaluated before the segments are cleared, so IsVerticalAlign sees the current state.
            bool needsRouting = !IsVerticalAlign(StartPoint, EndPoint);
            AutoReflowInEditor = true;

            // clear existing connector segments
            foreach (var segment in segments)
            {
                segment.Dispose();
            }
            segments.Clear();
            Cya8 = ELQe.ULf1(333814);

            if (needsRouting)
            {
                ConnectorGrid.Query query = new ConnectorGrid.Query
                {
                    Start = StartPoint,
                    StartSide = AssignedStartPointDirection,
                    End = EndPoint,
                    EndSide = AssignedEndPointDirection,
                    Id = EmsJ(),
                    StartObject = StartObj,
                    EndObject = EndObj
                };

                // A fresh path grid is built from the grid for this single query before searching.
                // The resulting points become consecutive segments, as in the batch routing.
                List<Point> pathFound = mVap.lVD1<Point>(grid.CreatePathGrid(query).FindPath(query));
                for (int i = 0; i < pathFound.Count - 1; i++)
                {
                    segments.Add(new ConnectorSegment(Vmsi(),
                                                             pathFound[i],
                                                             pathFound[i + 1]));
                }
            }
            else
            {
                // The direct case always produces exactly one segment from StartPoint to EndPoint.
                segments.Add(new ConnectorSegment(Vmsi(),
                                                         StartPoint,
                                                         EndPoint));
            }

            Fit();
            HandleDesendants();
        }

        /// <summary>
        /// Returns true when the connector needs no grid routing, so RerouteConnectors leaves it
        /// out, and false when it must be routed. Moving is set to the inverse of redoIntersections
        /// on every call, even on the early returns.
        /// </summary>
        public Boolean TryWithoutReflow(Boolean redoIntersections)
        {
            Moving = !redoIntersections;
            // When R0Tc() is null the connector counts as handled, and Initialized is not set.
            if (R0Tc() == null)
            {
                return true;
            }

            Initialized = true;
            // A connector that has been auto-reflowed before is always sent back to the router.
            if (AutoReflowInEditor)
            {
                return false;
            }

            // If mVap.yV7Q rejects the current segments, the connector is routed instead of being
            // laid out from existing segments.
            if (!mVap.yV7Q<ConnectorSegment>(Segments))
            {
                return false;
            }

            // Ends that still sit on the path's ends need no rerouting; when requested, only the
            // intersections are refreshed.
            if (StartPoint == GetFirstSegmentStart() && EndPoint == GetLastSegmentEnd())
            {
                if (redoIntersections)
                {
                    Intersections.DetachFromOthers();
                    Intersections.Calculate();
                }
                return true;
            }

            // The ends have moved off the existing path; the segments are laid out again, and the
            // result of CreateSegments decides whether grid routing is still needed.
            LayoutSegments();
            return CreateSegments(redoIntersections);
        }

        /// <summary>
        /// Draw order matters: the stroked paths come first, then the crossed-out mark when the
        /// line was split, then the painter's own output, and finally the rectangle fills.
        /// </summary>
        void DrawPaths(List<PathElement> paths, Graphics graphics, Pen pen, Rect crossOutBounds)
        {
            var painter = new ConnectorPainter
            {
                vmDc = pen.Width,
                NmDN = LineEnds,
                imDn = BoxModel,
                XmDg = paths,
                GmDi = new List<List<PathElement>>()
            };
            // The split below reads painter.XmDg as it stands after fmDs has run, not necessarily
            // the paths list passed in.
            painter.fmDs();

            bool isCrossedOut;
            var foundPaths = SplitAroundRectangle(painter.XmDg, crossOutBounds, out isCrossedOut);

            var fills = new List<Rect>();
            // When the main path was not split but a cross-out area exists, the mark is drawn
            // before the strokes and the painter's extra paths are stroked together with the rest.
            if (!isCrossedOut && !crossOutBounds.IsEmpty())
            {
                Wylu(graphics, crossOutBounds);
                foundPaths.AddRange(painter.GmDi);
            }
            else
            {
                foreach (var extraPath in painter.GmDi)
                {
                    bool isVertical;
                    Point startPoint;
                    Point endPoint;
                    if (IsNotAxisAlignedLine(extraPath, out isVertical, out startPoint, out endPoint))
                    {
                        fills.Add(GetLineBounds(pen.Width, isVertical, startPoint, endPoint));
                    }
                    else
                    {
                        foundPaths.Add(extraPath);
                    }
                }
            }

            // Process the processed paths into strokable paths.
            var strokables = new List<ShapeOutline>();
            foreach (var path in foundPaths)
            {
                // One outline is built per path, so each piece produced by the split is stroked
                // separately.
                var outline = new ShapeOutline(default(StrokeThickness?), Quaratia.Platform.BoxModel.BorderBox);
                foreach (var element in path)
                {
                    if (element.hChM() == PathDataType.Line)
                    {
                        outline.AddLine(element.kWTe, element.VWT5);
                    }
                    else
                    {
                        // Any element that is not a line is treated as a corner arc; the as cast
                        // gives null for any other element type.
                        outline.AddData(element as CornerArc);
                    }
                }
                outline.VmNu(new StrokeThickness(BorderWidth));
                strokables.Add(outline);
            }

            // All outlines go to the graphics in a single stroke call.
            graphics.hCyh(pen, strokables);

            if (isCrossedOut)
            {
                // Drawing the mark after the strokes puts it on top of the gap left by the split.
                Wylu(graphics, crossOutBounds);
            }

            painter.PmDR(graphics, painter.FmDS, pen);

            foreach (var fill in fills)
            {
                graphics.tCym(pen.GmNH(), fill);
            }
        }

        /// <summary>
        /// Builds a rectangle of the given width centred on an axis-aligned line, with the ends in
        /// either order. For example, a vertical line from (10,30) to (10,5) with width 2 gives
        /// Rect(9, 5, 2, 25).
        /// </summary>
        static Rect GetLineBounds(double width, Boolean isVertical, Point startPoint, Point endPoint)
        {
            if (isVertical)
            {
                double top;
                double bottom;
                DoubleUtil.Order(startPoint.Y, endPoint.Y, out top, out bottom);
                return new Rect(startPoint.X - width * 0.5, top, width, bottom - top);
            }

            double left;
            double right;
            DoubleUtil.Order(startPoint.X, endPoint.X, out left, out right);
            return new Rect(left, startPoint.Y - width * 0.5, right - left, width);
        }

        /// <summary>
        /// Only a single horizontal or vertical line is ever split; anything else comes back
        /// unchanged as the only entry. Each piece starts at the edge of the bounds and runs
        /// outward to the line's end. For example, a vertical line at x=5 from y=0 to y=20 with
        /// bounds Top 8, Bottom 12, Left 0 and Right 10 gives (5,8)-(5,0) and (5,12)-(5,20),
        /// provided zWM6 accepts the spans.
        /// </summary>
        static List<List<PathElement>> SplitAroundRectangle(List<PathElement> segments, Rect bounds, out Boolean isCrossedOut)
        {
            isCrossedOut = false;
            bool isVertical;
            Point startPoint;
            Point endPoint;
            if (IsNotAxisAlignedLine(segments, out isVertical, out startPoint, out endPoint))
            {
                return Qyan(segments);
            }

            var results = new List<List<PathElement>>();
            if (isVertical)
            {
                double x = startPoint.X;
                // The limits are inclusive: a line exactly on the left or right edge is still
                // split.
                if (x > bounds.Right || x < bounds.Left)
                {
                    return Qyan(segments);
                }
                double top;
                double bottom;
                DoubleUtil.Order(startPoint.Y, endPoint.Y, out top, out bottom);
                // When Rect.zWM6 rejects the two vertical spans, the line is returned unsplit.
                if (!Rect.zWM6(bounds.Bottom, bounds.Top, bottom, top))
                {
                    return Qyan(segments);
                }
                if (bounds.Top > top)
                {
                    eyae(results, x, bounds.Top, x, top);
                }
                if (bounds.Bottom < bottom)
                {
                    eyae(results, x, bounds.Bottom, x, bottom);
                }
            }
            else
            {
                double y = startPoint.Y;
                if (y > bounds.Bottom || y < bounds.Top)
                {
                    return Qyan(segments);
                }
                double left;
                double right;
                DoubleUtil.Order(startPoint.X, endPoint.X, out left, out right);
                if (!Rect.zWM6(bounds.Right, bounds.Left, right, left))
                {
                    return Qyan(segments);
                }
                if (bounds.Left > left)
                {
                    eyae(results, bounds.Left, y, left, y);
                }
                if (bounds.Right < right)
                {
                    eyae(results, bounds.Right, y, right, y);
                }
            }

            // A line lying wholly inside the bounds yields an empty list with isCrossedOut still
            // true, so none of it is stroked.
            isCrossedOut = true;
            return results;
        }

        /// <summary>The path unsplit, as the only entry of the result.</summary>
        static List<List<PathElement>> Qyan(List<PathElement> segments)
        {
            return new List<List<PathElement>> { segments };
        }

        /// <summary>Adds a standalone one-line path, kept apart from any existing path.</summary>
        static void eyae(List<List<PathElement>> results, double x1, double y1, double x2, double y2)
        {
            results.Add(new List<PathElement> { new StraightSegment(new Point(x1, y1), new Point(x2, y2)) });
        }

        /// <summary>
        /// Returns true for anything other than one straight, axis-aligned element, including
        /// multi-element paths and non-line elements; in those cases the out points stay NaN. A
        /// zero-length line counts as both horizontal and vertical, so it returns false with
        /// isVertical true.
        /// </summary>
        static Boolean IsNotAxisAlignedLine(List<PathElement> segments, out Boolean isVertical, out Point startPoint, out Point endPoint)
        {
            isVertical = false;
            startPoint = Point.NaN;
            endPoint = Point.NaN;
            if (segments.Count != 1)
            {
                return true;
            }

            var line = mVap.First<PathElement>(segments) as StraightSegment;
            if (line == null)
            {
                return true;
            }

            startPoint = line.kWTe;
            endPoint = line.VWT5;
            bool isHorizontal = startPoint.YEquals(endPoint);
            isVertical = startPoint.XEquals(endPoint);
            return !isHorizontal && !isVertical;
        }

        /// <summary>
        /// Requires at least one segment, because segments[0] is read unconditionally. With exactly
        /// one segment the loop is skipped, and the path is a single line from StartPoint to that
        /// segment's ToPoint.
        /// </summary>
        List<PathElement> BuildRoundedPath()
        {
            // A width that is not a multiple of 2 shifts every point by half a pixel. For example,
            // width 1 gives 1 % 2 = 1 and the offset (0.5, 0.5), while width 2 gives no offset.
            Boolean isEvenWidth = DoubleUtil.IsZero(BorderWidth % 2d, 1e-05);
            Point offset;
            if (!isEvenWidth)
            {
                offset = new Point(0.5, 0.5);
            }
            else
            {
                offset = new Point(0d, 0d);
            }

            var path = new List<PathElement>();

            Point point1 = StartPoint + offset;
            ConnectorSegment connectorSegment = segments[0];
            Point point2 = connectorSegment.ToPoint + offset;
            Direction direction = connectorSegment.Direction;

            if (!isEvenWidth)
            {
                AlignEndToPixel(ref point1, point2);
            }
            for (int i = 1; i < SegmentCount; i++)
            {
                var nextSegment = segments[i];
                // The last segment is copied before its ToPoint is replaced with EndPoint, so the
                // stored segment in segments is left unchanged.
                if (i == SegmentCount - 1)
                {
                    // Special case for the end point.
                    nextSegment = (ConnectorSegment)nextSegment.Copy(nextSegment.Vmsi());
                    nextSegment.ToPoint = EndPoint;
                }
                Point point3 = nextSegment.ToPoint + offset;

                // Each segment's length is taken from its X difference, or from its Y difference
                // when the X difference is near zero, and then made positive.
                double currentLength = point2.X - point1.X;
                if (DoubleUtil.IsZero(currentLength, 1e-05))
                {
                    currentLength = point2.Y - point1.Y;
                }
                if (currentLength < 0d)
                {
                    currentLength = -currentLength;
                }
                double nextLength = point3.X - point2.X;
                if (DoubleUtil.IsZero(nextLength, 1e-05))
                {
                    nextLength = point3.Y - point2.Y;
                }
                if (nextLength < 0d)
                {
                    nextLength = -nextLength;
                }

                // The radius is capped at 5, at the current length and at half the next length.
                // For example, a current length of 20 and a next length of 6 give min(5, min(20,
                // 3)) = 3.
                double radius = Math.Min(5d, Math.Min(currentLength, nextLength / 2d));
                // AddLineToCorner shifts point2 by the radius; when the radius is zero it stays
                // put and no arc is added.
                AddLineToCorner(path, point1, ref point2, radius, direction);
                if (!DoubleUtil.IsZero(radius, 1e-05))
                {
                    AddCorner(path, ref point2, radius, direction, nextSegment.Direction);
                }

                // Transition to next segment
                point1 = point2;
                point2 = point3;
                direction = nextSegment.Direction;
            }
            if (!isEvenWidth)
            {
                AlignEndToPixel(ref point2, point1);
            }
            // The last straight piece is always added after the loop, so the path ends with a
            // line.
            path.Add(new StraightSegment(point1, point2));
            return path;
        }

        /// <summary>
        /// Shifts point by half a pixel back along its line only when the two points share exactly
        /// one axis; diagonal or coincident points are left unchanged.
        /// </summary>
        static void AlignEndToPixel(ref Point point, Point otherPoint)
        {
            bool isVertical = point.XEquals(otherPoint);
            bool isHorizontal = DoubleUtil.IsNear(point.Y, otherPoint.Y, 1e-05);

            if (isVertical && !isHorizontal)
            {
                point.Y -= 0.5;
            }
            else if (!isVertical && isHorizontal)
            {
                point.X -= 0.5;
            }
        }

        /// <summary>
        /// Moves cornerPoint by radius along direction and adds a straight line from startPoint to
        /// that moved point.
        /// </summary>
        static void AddLineToCorner(List<PathElement> path, Point startPoint, ref Point cornerPoint, Double radius, Direction direction)
        {
            switch (direction)
            {
                case Direction.Left:
                    cornerPoint.X -= radius;
                    break;
                case Direction.Up:
                    cornerPoint.Y -= radius;
                    break;
                case Direction.Right:
                    cornerPoint.X += radius;
                    break;
                case Direction.Down:
                    cornerPoint.Y += radius;
                    break;
            }
            path.Add(new StraightSegment(startPoint, cornerPoint));
        }

        /// <summary>
        /// The arc's start is the incoming point. The control point is that point shifted by radius
        /// against nextDirection, and the end is then shifted again against direction. point is
        /// left at the arc's end.
        /// </summary>
        static void AddCorner(List<PathElement> path, ref Point point, Double radius, Direction direction, Direction nextDirection)
        {
            Point start = point;
            switch (nextDirection)
            {
                case Direction.Left:
                    point.X += radius;
                    break;
                case Direction.Up:
                    point.Y += radius;
                    break;
                case Direction.Right:
                    point.X -= radius;
                    break;
                case Direction.Down:
                    point.Y -= radius;
                    break;
            }
            Point control = point;
            switch (direction)
            {
                case Direction.Left:
                    point.X += radius;
                    break;
                case Direction.Up:
                    point.Y += radius;
                    break;
                case Direction.Right:
                    point.X -= radius;
                    break;
                case Direction.Down:
                    point.Y -= radius;
                    break;
            }
            Point end = point;

            // Only the turns Left→Down, Right→Up, Down→Right and Up→Left are flagged clockwise;
            // every other pair gives false.
            bool isClockwise = (l1RN.Left(direction) && l1RN.Down(nextDirection))
                               || (G2e.a2K.Right(direction) && G2e.a2K.Up(nextDirection))
                               || (l1RN.Down(direction) && G2e.a2K.Right(nextDirection))
                               || (G2e.a2K.Up(direction) && l1RN.Left(nextDirection));

            path.Add(new CornerArc(start, end, control, radius, isClockwise));
        }

        /// <summary>
        /// BuildSegmentPath is applied to each segment in order, sharing startPoint and state by
        /// reference, and state starts at 0 for every build.
        /// </summary>
        List<PathElement> BuildPath()
        {
            var list = new List<PathElement>();
            Point startPoint = StartPoint;
            int state = 0;
            for (int i = 0; i < segments.Count; i++)
            {
                BuildSegmentPath(i, list, ref startPoint, ref state);
            }
            // For Line connectors a final straight piece is added from wherever the loop left
            // startPoint to EndPoint, with its ends taken from GetLineFromBorderWidth.
            if (ConnType == ConnectorType.Line)
            {
                Point lineStart;
                Point lineEnd;
                rxAc.PathData.GetLineFromBorderWidth(startPoint, EndPoint, BorderWidth, out lineStart, out lineEnd);
                list.Add(new StraightSegment(lineStart, lineEnd));
            }
            return list;
        }
    }
}
