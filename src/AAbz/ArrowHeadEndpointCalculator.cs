/*
 * Places arrow heads on a segmented path and shortens the path so the line stops where the arrow
 * begins. Before anything else, ChangeBeforePathsComputation resets newPathsForArrowHeads and must
 * find changedSegments already set. It then handles the start arrow and then the end arrow. Each
 * step reads and replaces the shared changedSegments list, adds the figures built by PAiB to CAiu,
 * and for the two hollow-circle styles saves a short slice of path in newPathsForArrowHeads.
 * DrawArrowHeadPaths later turns those slices into closed shapes. The static methods estimate
 * arrow-head bounds from an ArrowStyle and a line width without touching instance state.
 */
using Quaratia.Platform;
using FA45;
using System.Collections.Generic;
using System.Linq;
using static Quaratia.Platform.ArrowStyle;

namespace AAbz
{
    public class ArrowHeadEndpointCalculator : HAiF.DAiL
    {
        /// <summary>
        /// Path slices gathered near hollow-circle arrows, one list per arrow end; a new list is
        /// created on each ChangeBeforePathsComputation call.
        /// </summary>
        public List<List<global::PathGeometry.PathSegment>> newPathsForArrowHeads;
        /// <summary>
        /// Working copy of the line's segments; both Fix methods filter it in place with RemoveAll
        /// and then replace it with a trimmed list.
        /// </summary>
        public List<global::PathGeometry.PathSegment> changedSegments;

        public void ChangeBeforePathsComputation()
        {
            // A fresh list keeps slices from earlier calls from building up.
            newPathsForArrowHeads = new List<List<global::PathGeometry.PathSegment>>();

            // The start runs first, so the end arrow is measured along a path that has already
            // been trimmed at the start.
            FixFirstSegmentForOverlappingPointsAndAdjustForArrows();
            FixLastSegmentForArrowAndForOverlappingPoints();
        }

        private void FixFirstSegmentForOverlappingPointsAndAdjustForArrows()
        {
            // Segments for which yFNE(0.001) holds are dropped before the first one is picked; if
            // none remain, no start arrow is placed.
            changedSegments.RemoveAll(segment => segment.yFNE(0.001));
            if (!changedSegments.Any()) return;

            var firstSegment = changedSegments.First();
            // These defaults (direction at parameter 0, anchor mAJg) are kept when the arrow
            // length is zero.
            var direction = firstSegment.iFNH(0d);
            var arrowPoint = firstSegment.mAJg;

            var startArrow = rAiS.Start;
            if (startArrow == None) return;

            var arrowLength = vAib(startArrow, RAiZ);
            // When vAib gives a length above 0.0001, SAi0 moves the anchor that far along the path
            // from its start and returns the direction there.
            if (arrowLength > 0.0001)
            {
                arrowPoint = SAi0(changedSegments, arrowLength, out direction, out global::PathGeometry.PathSegment _);
            }

            // On NaN no figures are added and the list stays only filtered, not trimmed.
            if (arrowPoint.HasNaN || direction.HasNaN) return;

            // A unit direction; it is negated in the PAiB call so the figure faces back past the
            // start.
            direction = direction / direction.Length();
            var firstFigure = global::Quaratia.Platform.PlatformEnumExtensions.l1RA(startArrow);
            CAiu.AddRange(PAiB(-direction, arrowPoint, firstFigure));

            if (startArrow == CrowHollowCircle || startArrow == CrossBarHollowCircle)
            {
                // The slice length grows with RAiZ: for RAiZ = 2 it is 5 + 3.6 = 8.6.
                newPathsForArrowHeads.Add(GetSegmentsNearStart(changedSegments, 5d + 1.8 * RAiZ));
            }

            // The trimmed list is kept separate until the end, so the second figure below is still
            // located along the untrimmed path from the same origin as the first.
            var shortenedSegments = changedSegments;
            var shortening = iAij(startArrow);
            // Trimming happens only when iAij returns a value that is not within 1e-05 of zero.
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(shortening, 1e-05))
            {
                shortenedSegments = TrimStart(changedSegments, shortening);
            }

            var secondFigure = global::Quaratia.Platform.PlatformEnumExtensions.P1RM(startArrow);
            // A second figure sits SAii along the path; it is skipped silently if its point or
            // direction is NaN.
            if (secondFigure != None)
            {
                var secondOffset = SAii(startArrow, RAiZ);
                var secondPoint = SAi0(changedSegments, secondOffset, out var secondDirection, out global::PathGeometry.PathSegment _);
                if (!secondPoint.HasNaN && !secondDirection.HasNaN)
                {
                    CAiu.AddRange(PAiB(-secondDirection / secondDirection.Length(), secondPoint, secondFigure));
                }
            }

            changedSegments = shortenedSegments;
        }

        private void FixLastSegmentForArrowAndForOverlappingPoints()
        {
            changedSegments.RemoveAll(segment => segment.yFNE(0.001));
            if (!changedSegments.Any()) return;

            var lastSegment = changedSegments.Last();
            // For the end, the defaults are the direction at parameter 1 of the last segment and
            // its end point SAJr.
            var direction = lastSegment.iFNH(1d);
            var arrowPoint = lastSegment.SAJr;

            var endArrow = rAiS.End;
            if (endArrow == None) return;

            var arrowLength = vAib(endArrow, RAiZ);
            if (arrowLength > 0.0001)
            {
                arrowPoint = EAiX(changedSegments, arrowLength, out direction, out global::PathGeometry.PathSegment _);
                // Only the direction returned by EAiX is reversed here; the iFNH(1) default is
                // used as it stands.
                direction = -direction;
            }

            if (arrowPoint.HasNaN || direction.HasNaN) return;

            direction = direction / direction.Length();
            var firstFigure = global::Quaratia.Platform.PlatformEnumExtensions.l1RA(endArrow);
            // Unlike the start arrow, the end's first figure is given the direction without
            // negation.
            CAiu.AddRange(PAiB(direction, arrowPoint, firstFigure));

            if (endArrow == CrowHollowCircle || endArrow == CrossBarHollowCircle)
            {
                newPathsForArrowHeads.Add(GetSegmentsNearEnd(changedSegments, 5d + 1.8 * RAiZ));
            }

            var shortenedSegments = changedSegments;
            var shortening = iAij(endArrow);
            if (!global::Utilities.Numerics.NumericExtensions.IsZero(shortening, 1e-05))
            {
                shortenedSegments = TrimEnd(changedSegments, shortening, false);
            }

            var secondFigure = global::Quaratia.Platform.PlatformEnumExtensions.P1RM(endArrow);
            if (secondFigure != None)
            {
                var secondOffset = SAii(endArrow, RAiZ);
                var secondPoint = EAiX(changedSegments, secondOffset, out var secondDirection, out global::PathGeometry.PathSegment _);
                if (!secondPoint.HasNaN && !secondDirection.HasNaN)
                {
                    CAiu.AddRange(PAiB(-secondDirection / secondDirection.Length(), secondPoint, secondFigure));
                }
            }

            changedSegments = shortenedSegments;
        }

        /// <summary>
        /// Casts segment to iA8Z.nA8X, so any other type throws. With no arrow, or when
        /// yFNE(0.0001) holds, it returns a 1×1 rectangle at the start point with 0. Otherwise it
        /// collects two points and passes them to UAiH with t1Rq of the arrow and the line width.
        /// </summary>
        public static EA4P GetStartArrowHeadBounds(object segment, ArrowStyle arrow, double lineWidth)
        {
            var path = (iA8Z.nA8X)segment;
            var direction = path.iFNH(0d);
            var arrowPoint = path.mAJg;

            if (arrow == None || path.yFNE(0.0001))
            {
                return new EA4P(new global::Geometry.Rect(arrowPoint, global::Geometry.Size2D.One), 0d);
            }

            var points = new List<global::Quaratia.Geometry.Vector2D>(2);
            var arrowLength = vAib(arrow, lineWidth);
            if (arrowLength > 0.0001)
            {
                // LAie turns the arrow length into a position on the segment that hFNj and iFNH
                // accept.
                var position = LAie(segment, arrowLength, out _);
                arrowPoint = path.hFNj(position);
                direction = path.iFNH(position);
            }

            var directionLength = direction.Length();
            direction = direction / directionLength;
            var firstFigure = global::Quaratia.Platform.PlatformEnumExtensions.l1RA(arrow);
            // The first point lies nAiT(firstFigure) beyond the anchor along the unit direction.
            points.Add(direction * nAiT(firstFigure, lineWidth) + arrowPoint);

            var secondFigure = global::Quaratia.Platform.PlatformEnumExtensions.P1RM(arrow);
            if (secondFigure == None)
            {
                var firstPoint = points[0];
                // With no second figure, the second point is one unit past the first along the
                // same direction.
                points.Add(direction + firstPoint);
            }
            else
            {
                var secondOffset = SAii(arrow, lineWidth);
                var secondPosition = LAie(segment, secondOffset, out _);
                var secondPoint = path.hFNj(secondPosition);
                var secondDirection = path.iFNH(secondPosition);
                // If the second point is NaN, directionLength keeps the first direction's length,
                // and that length is what scales secondDirection.
                if (!secondPoint.IsNaN)
                {
                    directionLength = secondDirection.Length();
                }

                points.Add(secondDirection * (nAiT(secondFigure, lineWidth) / directionLength) + secondPoint);
            }

            return UAiH(points, global::Quaratia.Platform.PlatformEnumExtensions.t1Rq(arrow), lineWidth);
        }

        /// <summary>
        /// Handles a vertical case (equal X) and treats every other pair as horizontal. The
        /// rectangle spans from firstLength to totalLength along the axis toward end and covers the
        /// start coordinate across it, floored, ceiled and padded. Example: start (10,0), end
        /// (10,50), firstLength 4, totalLength 9, padding 1 give near 4, far 9, top 3, bottom 10,
        /// left 9, right 11, so the Rect is (9,3,2,7).
        /// </summary>
        public static global::Geometry.Rect GetArrowHeadRectangle(global::Quaratia.Geometry.Vector2D start, global::Quaratia.Geometry.Vector2D end, ArrowStyle arrow, double lineWidth)
        {
            var padding = AAis(lineWidth, global::Quaratia.Platform.PlatformEnumExtensions.t1Rq(arrow));
            var firstLength = vAib(arrow, lineWidth) + nAiT(global::Quaratia.Platform.PlatformEnumExtensions.l1RA(arrow), lineWidth);
            var secondFigure = global::Quaratia.Platform.PlatformEnumExtensions.P1RM(arrow);
            var totalLength = secondFigure == None
                ? firstLength
                : SAii(arrow, lineWidth) + nAiT(secondFigure, lineWidth);

            double left, top, right, bottom;
            if (start.XEquals(end))
            {
                left = global::Utilities.Numerics.NumericExtensions.Floor(start.X) - padding;
                right = global::Utilities.Numerics.NumericExtensions.Ceiling(start.X) + padding;

                // The sign makes the offsets run from start toward end.
                var direction = start.Y < end.Y ? 1 : -1;
                var near = start.Y + direction * firstLength;
                var far = start.Y + direction * totalLength;

                double low, high;
                // near can exceed far when direction is -1 or totalLength is below firstLength, so
                // the two are ordered before rounding.
                if (near < far)
                {
                    low = near;
                    high = far;
                }
                else
                {
                    high = near;
                    low = far;
                }

                top = global::Utilities.Numerics.NumericExtensions.Floor(low) - padding;
                bottom = global::Utilities.Numerics.NumericExtensions.Ceiling(high) + padding;
            }
            else
            {
                top = global::Utilities.Numerics.NumericExtensions.Floor(start.Y) - padding;
                bottom = global::Utilities.Numerics.NumericExtensions.Ceiling(start.Y) + padding;

                var direction = start.X < end.X ? 1 : -1;
                var near = start.X + direction * firstLength;
                var far = start.X + direction * totalLength;

                double low, high;
                if (near < far)
                {
                    low = near;
                    high = far;
                }
                else
                {
                    high = near;
                    low = far;
                }

                left = global::Utilities.Numerics.NumericExtensions.Floor(low) - padding;
                right = global::Utilities.Numerics.NumericExtensions.Ceiling(high) + padding;
            }

            return new global::Geometry.Rect(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Returns an empty list when SAi0 finds no segment. If the point falls past the first
        /// segment, only that whole segment is dropped. Otherwise the first segment is replaced by
        /// its part after the point, unless the point is its start.
        /// </summary>
        private static List<global::PathGeometry.PathSegment> TrimStart(List<global::PathGeometry.PathSegment> segments, double length)
        {
            var point = SAi0(segments, length, out _, out var segment);
            if (segment == null) return new List<global::PathGeometry.PathSegment>();

            if (!ReferenceEquals(segment, segments[0]))
            {
                return segments.GetRange(1, segments.Count - 1);
            }

            var trimmed = new List<global::PathGeometry.PathSegment>(segments);
            var first = trimmed[0];
            if (point != first.mAJg)
            {
                trimmed[0] = first.SplitAt(point).Last();
            }

            return trimmed;
        }

        /// <summary>
        /// Returns the part of the found segment after the point (the whole segment if the point is
        /// its start) followed by every later segment; empty when EAiX finds none.
        /// </summary>
        private static List<global::PathGeometry.PathSegment> GetSegmentsNearEnd(List<global::PathGeometry.PathSegment> segments, double length)
        {
            var result = new List<global::PathGeometry.PathSegment>();
            var point = EAiX(segments, length, out _, out var segment);
            if (segment == null) return result;

            var found = false;
            foreach (var current in segments)
            {
                if (ReferenceEquals(segment, current))
                {
                    if (point == current.mAJg)
                    {
                        result.Add(current);
                    }
                    else
                    {
                        result.Add(current.SplitAt(point).Last());
                    }

                    found = true;
                }
                else if (found)
                {
                    result.Add(current);
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors TrimStart. When the point lies before the last segment, only that last segment
        /// is dropped. Otherwise it is cut to the part before the point, unless the point is its
        /// end.
        /// </summary>
        private static List<global::PathGeometry.PathSegment> TrimEnd(List<global::PathGeometry.PathSegment> segments, double length, bool includePartial)
        {
            var point = EAiX(segments, length, out _, out var segment);
            if (segment == null) return new List<global::PathGeometry.PathSegment>();

            var lastIndex = segments.Count - 1;
            if (!ReferenceEquals(segment, segments[lastIndex]))
            {
                return segments.GetRange(0, lastIndex);
            }

            var trimmed = new List<global::PathGeometry.PathSegment>(segments);
            var last = trimmed[lastIndex];
            if (point != last.SAJr)
            {
                trimmed[lastIndex] = last.SplitAt(point).First();
            }

            return trimmed;
        }

        /// <summary>
        /// Returns every segment before the found one plus the found segment's part before the
        /// point, or the whole segment if the point is its end.
        /// </summary>
        private static List<global::PathGeometry.PathSegment> GetSegmentsNearStart(List<global::PathGeometry.PathSegment> segments, double length)
        {
            var result = new List<global::PathGeometry.PathSegment>();
            var point = SAi0(segments, length, out _, out var segment);
            if (segment == null) return result;

            var beforePoint = true;
            foreach (var current in segments)
            {
                if (ReferenceEquals(segment, current))
                {
                    if (point == current.SAJr)
                    {
                        result.Add(current);
                    }
                    else
                    {
                        result.Add(current.SplitAt(point).First());
                    }

                    beforePoint = false;
                }
                else if (beforePoint)
                {
                    result.Add(current);
                }
            }

            return result;
        }

        /// <summary>
        /// All shapes go to canvas.YFga in one call with context.qAnO(); nothing is drawn for an
        /// empty sequence.
        /// </summary>
        public void DrawArrowHeadPaths(xAkU.PAk1 canvas, IEnumerable<List<global::PathGeometry.PathSegment>> paths, AxShape.AxLinePen context)
        {
            var shapes = paths.Select(path => CreateShapeForPath(path)).ToList();
            if (shapes.Any())
            {
                canvas.YFga(context.qAnO(), shapes);
            }
        }

        /// <summary>
        /// The constructor is given BorderBox, but BoxModel is then overwritten with LAiK. Segments
        /// are converted with cFNd, the shape is closed, and the bounding box is set from RAiZ.
        /// </summary>
        private AAfl.ShapePath CreateShape(List<iA8Z.nA8X> segments)
        {
            var shape = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
            shape.BoxModel = LAiK;
            shape.CopySegments(segments.Select<iA8Z.nA8X, AAfl.ShapePath.PathSegment>(segment => segment.cFNd()).ToList());
            shape.Close();
            shape.XAvW(new BAW8.BoundingBox(RAiZ));
            return shape;
        }

        /// <summary>
        /// Each PathSegment is passed as iA8Z.nA8X so CreateShape can take the list.
        /// </summary>
        private AAfl.ShapePath CreateShapeForPath(List<global::PathGeometry.PathSegment> path) =>
            CreateShape(path.Select<global::PathGeometry.PathSegment, iA8Z.nA8X>(segment => segment).ToList());
    }
}
