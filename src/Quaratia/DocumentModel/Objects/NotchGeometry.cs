using System;
using Quaratia.Platform;
using Rect = gxqi.Qxqy;
using PointD = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// Placement of a speech bubble's notch anchors (VectorShape.ResetAnchor): the two points where
    /// the notch leaves the body. The body is an axis-aligned rect in fractions of the shape; each
    /// anchor lies on one of its sides, named by a Direction as SpeechBubble.GetAnchorSide gives it,
    /// and the notch tip lies outside the body. Build B holds the same two steps as Erx5.NrxF.AcYS
    /// and NrxF.VcYy.
    /// </summary>
    public static class NotchGeometry
    {
        /// <summary>
        /// Moves point onto the body edge that faces outsidePoint (the notch), where the line from
        /// the notch to the point crosses it. When the notch is above or below, the top or bottom
        /// edge is tried first; otherwise, or if that fails, the left edge when the notch is left of
        /// the body, and the right edge in every other case. A point already on that edge's side is
        /// kept, and with no crossing point and direction stay as they are.
        /// </summary>
        public static void ClampPointOutsideOrthoRectangle(Rect rect, PointD outsidePoint, ref PointD point, ref Direction direction)
        {
            Direction notchSide = rxqt.axqv.BWWv(outsidePoint, rect);
            NxqP.txql tail = new NxqP.txql(outsidePoint, point);
            if ((notchSide & Direction.Up) == Direction.Up)
            {
                if (TrySnapToEdge(ref point, ref direction, new NxqP.txql(new PointD(rect.Left, rect.Top), new PointD(rect.Right, rect.Top)), tail, Direction.Up))
                {
                    return;
                }
            }
            else if ((notchSide & Direction.Down) == Direction.Down)
            {
                if (TrySnapToEdge(ref point, ref direction, new NxqP.txql(new PointD(rect.Left, rect.Bottom), new PointD(rect.Right, rect.Bottom)), tail, Direction.Down))
                {
                    return;
                }
            }
            if ((notchSide & Direction.Left) == Direction.Left)
            {
                TrySnapToEdge(ref point, ref direction, new NxqP.txql(new PointD(rect.Left, rect.Top), new PointD(rect.Left, rect.Bottom)), tail, Direction.Left);
            }
            else
            {
                TrySnapToEdge(ref point, ref direction, new NxqP.txql(new PointD(rect.Right, rect.Top), new PointD(rect.Right, rect.Bottom)), tail, Direction.Right);
            }
        }

        /// <summary>
        /// Pushes the two anchors apart when they are closer than the minimum gap, measured in the
        /// shape's units (shapeRect gives its size): the smaller of half the shorter side and 20, so
        /// 100 by 30 gives 15. Each anchor moves half the shortfall along its own side (an Up or Down
        /// side moves it in X, else in Y), away from the other; both are then kept within bounds.
        /// </summary>
        public static void ClampPointsFollowingDirection(Direction direction, Direction direction2, Rect bounds, Rect shapeRect, ref PointD point, ref PointD point2)
        {
            PointD start = new PointD(point.X * shapeRect.Width, point.Y * shapeRect.Height);
            PointD end = new PointD(point2.X * shapeRect.Width, point2.Y * shapeRect.Height);
            double minGap = Math.Min(Math.Min(shapeRect.Width, shapeRect.Height) * 0.5, 20.0);
            double gap = (start - end).ManhattanLength();
            if (!(gap < minGap))
            {
                return;
            }
            double shift = (minGap - gap) / 2.0;
            if ((direction & (Direction.Up | Direction.Down)) != Direction.None)
            {
                start = new PointD(start.X > end.X ? start.X + shift : start.X - shift, start.Y);
            }
            else
            {
                start = new PointD(start.X, start.Y > end.Y ? start.Y + shift : start.Y - shift);
            }
            // The moved start is compared here, as build B's twin does.
            if ((direction2 & (Direction.Up | Direction.Down)) != Direction.None)
            {
                end = new PointD(end.X > start.X ? end.X + shift : end.X - shift, end.Y);
            }
            else
            {
                end = new PointD(end.X, end.Y > start.Y ? end.Y + shift : end.Y - shift);
            }
            point = new PointD(start.X / shapeRect.Width, start.Y / shapeRect.Height).Clamp(bounds);
            point2 = new PointD(end.X / shapeRect.Width, end.Y / shapeRect.Height).Clamp(bounds);
        }

        /// <summary>
        /// A point already on edgeSide counts as placed. Otherwise the first crossing of the tail
        /// with the edge becomes the point and edgeSide its side; with no crossing nothing changes.
        /// </summary>
        private static bool TrySnapToEdge(ref PointD point, ref Direction side, NxqP.txql edge, NxqP.txql tail, Direction edgeSide)
        {
            if (side == edgeSide)
            {
                return true;
            }
            var crossings = edge.zChR(tail, true, false, false);
            if (crossings.Count == 0)
            {
                return false;
            }
            side = edgeSide;
            point = crossings[0][0].cW0v;
            return true;
        }
    }
}
