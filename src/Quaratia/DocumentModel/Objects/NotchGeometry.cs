using System;
using Quaratia.Platform;
using Rect = gxqi.Qxqy;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Placement of a speech bubble's notch anchors (VectorShape.ResetAnchor): the two points where
    /// the notch leaves the body. The body is an axis-aligned rect; each anchor lies on one of its
    /// sides, named by a Direction as SpeechBubble.GetAnchorSide gives it, and the notch tip lies
    /// outside the body. All points are in the body's own coordinates.
    /// </summary>
    public static class NotchGeometry
    {
        /// <summary>
        /// Puts point on the side of rect that faces outsidePoint. The given direction is kept
        /// while outsidePoint lies beyond that side; otherwise the side that outsidePoint lies
        /// farthest beyond is taken and written back to direction. A tip inside the rect keeps the
        /// given side. The point is then moved onto that side and kept within its length.
        /// </summary>
        public static void ClampPointOutsideOrthoRectangle(Rect rect, PointD outsidePoint, ref PointD point, ref Direction direction)
        {
            Direction outside = rxqt.axqv.BWWv(outsidePoint, rect);
            if (outside != Direction.None && (outside & direction) == Direction.None)
            {
                direction = FarthestSide(rect, outsidePoint, outside);
            }
            point = OntoSide(rect, point, direction);
        }

        /// <summary>
        /// Keeps both anchors on one side: the second anchor follows the first one's side when the
        /// two differ. Both are kept within that side's length, and when they meet, the second is
        /// moved one unit of the shape (shapeRect gives the unit's share of the body's coordinates)
        /// along the side, toward the side's far end when there is room, else toward its start.
        /// </summary>
        public static void ClampPointsFollowingDirection(Direction direction, Direction direction2, Rect bounds, Rect shapeRect, ref PointD point, ref PointD point2)
        {
            point = OntoSide(bounds, point, direction);
            point2 = OntoSide(bounds, point2, direction);
            bool horizontalSide = direction == Direction.Up || direction == Direction.Down;
            double unit = horizontalSide
                ? (shapeRect.Width > 0d ? 1d / shapeRect.Width : 0d)
                : (shapeRect.Height > 0d ? 1d / shapeRect.Height : 0d);
            if (horizontalSide)
            {
                if (Math.Abs(point.X - point2.X) < unit)
                {
                    double x = point.X + unit <= bounds.Right ? point.X + unit : point.X - unit;
                    point2 = new PointD(Math.Max(bounds.Left, Math.Min(bounds.Right, x)), point2.Y);
                }
            }
            else if (Math.Abs(point.Y - point2.Y) < unit)
            {
                double y = point.Y + unit <= bounds.Bottom ? point.Y + unit : point.Y - unit;
                point2 = new PointD(point2.X, Math.Max(bounds.Top, Math.Min(bounds.Bottom, y)));
            }
        }

        /// <summary>
        /// Of the sides in outside (one, or two for a corner region), the one the point lies
        /// farther beyond.
        /// </summary>
        private static Direction FarthestSide(Rect rect, PointD point, Direction outside)
        {
            Direction best = Direction.None;
            double bestDistance = double.NegativeInfinity;
            foreach (Direction side in new[] { Direction.Left, Direction.Up, Direction.Right, Direction.Down })
            {
                if ((outside & side) == Direction.None)
                {
                    continue;
                }
                double distance = side == Direction.Left ? rect.Left - point.X
                    : side == Direction.Right ? point.X - rect.Right
                    : side == Direction.Up ? rect.Top - point.Y
                    : point.Y - rect.Bottom;
                if (distance > bestDistance)
                {
                    bestDistance = distance;
                    best = side;
                }
            }
            return best;
        }

        /// <summary>
        /// The point moved onto the given side of rect and kept within the side's length. Any
        /// other direction (None or a corner) leaves the point as it is.
        /// </summary>
        private static PointD OntoSide(Rect rect, PointD point, Direction side)
        {
            double x = Math.Max(rect.Left, Math.Min(rect.Right, point.X));
            double y = Math.Max(rect.Top, Math.Min(rect.Bottom, point.Y));
            switch (side)
            {
                case Direction.Left:
                    return new PointD(rect.Left, y);
                case Direction.Right:
                    return new PointD(rect.Right, y);
                case Direction.Up:
                    return new PointD(x, rect.Top);
                case Direction.Down:
                    return new PointD(x, rect.Bottom);
                default:
                    return point;
            }
        }
    }
}
