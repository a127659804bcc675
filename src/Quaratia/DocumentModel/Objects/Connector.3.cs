/*
 * Keeps a connector's segment geometry consistent with its end points and with the shapes it is
 * attached to. CheckValidity compares the stored end points with the first and last segments.
 * AlignEndSegments and AlignSingleSegment move segments so they meet those points, and
 * AlignSingleSegment sends its end point changes through MoveStartPoint and MoveEndPoint. These
 * set StartPoint or EndPoint. When the end is anchored to a named connector point of its shape,
 * they also rewrite that point's unit-relative location through ToUnitLocation. UpdateAnchors uses
 * FindNearestConnectorPoint to re-pick the directStartConnName and directEndConnName anchors on
 * rotated shapes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Objects
{
    using PointD = global::Geometry.Vector2D;
    using ShapeBounds = nxqb.IPointQuad;
    using BoundsRect = gxqi.Qxqy;
    using MathHelper = global::Utilities.Numerics.NumericExtensions;
    using ConnectorHelper = global::Quaratia.Platform.PlatformEnumExtensions;
    using PointHelper = exQj.dxQC;
    using SequenceHelper = eVaz.mVap;
    using UnitMapping = SxqS.SxqM;
    using StringTable = lLQ0.ELQe;

    public partial class Connector : RichTextObject
    {
        /// <summary>
        /// Returns false as soon as the connector type fails the helper check, and true when there
        /// are no segments. With at least one segment, an attached end whose stored point fails the
        /// comparison with the matching segment end (third argument 1.0) makes it return true at
        /// once. Otherwise the result is the helper's verdict over the segments' isDraggable flags.
        /// </summary>
        public bool CheckValidity()
        {
            if (!ConnectorHelper.r1Rj(this.ConnType))
            {
                return false;
            }
            if (this.SegmentCount >= 1)
            {
                if (this.StartObj != null)
                {
                    if (!PointHelper.Im6z(this.StartPoint, this.GetFirstSegmentStart(), 1.0))
                    {
                        return true;
                    }
                }
                if (this.EndObj != null)
                {
                    if (!PointHelper.Im6z(this.EndPoint, this.GetLastSegmentEnd(), 1.0))
                    {
                        return true;
                    }
                }
                return SequenceHelper.AV7e<ConnectorSegment>(this.segments, k => k.isDraggable);
            }
            return true;
        }

        /// <summary>
        /// Needs at least one segment, since GetSegment(SegmentCount - 1) is read. A horizontal
        /// first segment moves onto the start point's Y and a vertical one onto its X, and the
        /// passed segment's FromPoint gets the same coordinate. The last segment and lastSegment's
        /// ToPoint are handled the same way against the end point. Segments of any other
        /// orientation, or already level with the point, are left alone.
        /// </summary>
        private void AlignEndSegments(ConnectorSegment segment, ConnectorSegment lastSegment)
        {
            var firstSegment = this.GetSegment(0);
            var start = this.StartPoint;
            var end = this.EndPoint;
            var lastSeg = this.GetSegment(this.SegmentCount - 1);
            if (G2e.a2K.Horizontal(firstSegment.Orientation))
            {
                double startY = start.Y;
                if (!MathHelper.IsNear(startY, firstSegment.FromPoint.Y, 1e-05))
                {
                    firstSegment.Top(startY);
                    segment.FromPoint = new PointD(segment.FromPoint.X, startY);
                }
            }
            else if (G2e.a2K.Vertical(firstSegment.Orientation))
            {
                double startX = start.X;
                if (!MathHelper.IsNear(startX, firstSegment.FromPoint.X, 1e-05))
                {
                    firstSegment.Left(startX);
                    segment.FromPoint = new PointD(startX, segment.FromPoint.Y);
                }
            }
            if (G2e.a2K.Horizontal(lastSeg.Orientation))
            {
                double endY = end.Y;
                if (!end.YEquals(lastSeg.FromPoint))
                {
                    lastSeg.Top(endY);
                    lastSegment.ToPoint = new PointD(lastSegment.ToPoint.X, endY);
                }
            }
            else if (G2e.a2K.Vertical(lastSeg.Orientation))
            {
                double endX = end.X;
                if (!end.XEquals(lastSeg.FromPoint))
                {
                    lastSeg.Left(endX);
                    lastSegment.ToPoint = new PointD(endX, lastSegment.ToPoint.Y);
                }
            }
        }

        private void AlignSingleSegment()
        {
            var firstSegment = this.GetSegment(0);
            var start = this.StartPoint;
            PointD from = firstSegment.FromPoint;
            PointD to = firstSegment.ToPoint;
            var end = this.EndPoint;
            PointD delta = to - from;
            double height = Math.Abs(delta.Y);
            double width = Math.Abs(delta.X);
            bool horizontal = G2e.a2K.Horizontal(firstSegment.Orientation);
            // A segment with no fixed orientation counts as horizontal when it is wider than tall:
            // from (0,0) to (100,20) gives width 100 and height 20, so horizontal.
            if (!G2e.a2K.Vertical(firstSegment.Orientation) && !horizontal)
            {
                horizontal = height < width;
            }
            if (horizontal)
            {
                // Ends already level: only the segment moves, to the start's Y, and neither end
                // point changes.
                if (start.YEquals(end))
                {
                    firstSegment.Top(start.Y);
                    return;
                }
                // The target is the segment's Y rounded to a whole number, allowed to move at most
                // 10 units, then narrowed to the vertical span of each attached shape's bounding
                // rectangle. Example: from.Y 47.5 rounds to 48, window [38, 58]; start bounds
                // 40..100 and end bounds 50..70 narrow it to [50, 58], so 48 clamps to 50.
                double newY = MathHelper.Round(from.Y, 0, MidpointRounding.AwayFromZero);
                double minTop = newY - 10.0;
                double maxTop = newY + 10.0;
                if (this.StartObj != null)
                {
                    var startBounds = this.StartObj.SizingRect.BoundingRect;
                    minTop = Math.Max(minTop, startBounds.Top);
                    maxTop = Math.Min(maxTop, startBounds.Bottom);
                }
                if (this.EndObj != null)
                {
                    var endBounds = this.EndObj.SizingRect.BoundingRect;
                    minTop = Math.Max(minTop, endBounds.Top);
                    maxTop = Math.Min(maxTop, endBounds.Bottom);
                }
                // No Y fits the window and both shapes: the segment is left slanted, its ends
                // pinned to the start and end points' Y, and neither end point moves.
                if (maxTop < minTop)
                {
                    firstSegment.FromPoint = new PointD(firstSegment.FromPoint.X, start.Y);
                    firstSegment.ToPoint = new PointD(firstSegment.ToPoint.X, end.Y);
                    return;
                }
                newY = MathHelper.Clamp(newY, minTop, maxTop);
                // Both end points move to the chosen Y before the segment does; false makes
                // ToUnitLocation probe vertically if an anchor location must be recomputed.
                this.MoveStartPoint(new PointD(start.X, newY), false);
                this.MoveEndPoint(new PointD(end.X, newY), false);
                if (!MathHelper.IsNear(newY, from.Y, 1e-05))
                {
                    firstSegment.Top(newY);
                }
                return;
            }
            // The vertical case mirrors the horizontal one on X, using the shapes' Left and Right
            // edges, and passes true so ToUnitLocation probes horizontally.
            if (start.XEquals(end))
            {
                firstSegment.Left(start.X);
                return;
            }
            double newX = MathHelper.Round(from.X, 0, MidpointRounding.AwayFromZero);
            double minLeft = newX - 10.0;
            double maxLeft = newX + 10.0;
            if (this.StartObj != null)
            {
                var startBounds = this.StartObj.SizingRect.BoundingRect;
                minLeft = Math.Max(minLeft, startBounds.Left);
                maxLeft = Math.Min(maxLeft, startBounds.Right);
            }
            if (this.EndObj != null)
            {
                var endBounds = this.EndObj.SizingRect.BoundingRect;
                minLeft = Math.Max(minLeft, endBounds.Left);
                maxLeft = Math.Min(maxLeft, endBounds.Right);
            }
            if (maxLeft < minLeft)
            {
                firstSegment.FromPoint = new PointD(start.X, firstSegment.FromPoint.Y);
                firstSegment.ToPoint = new PointD(end.X, firstSegment.ToPoint.Y);
                return;
            }
            newX = MathHelper.Clamp(newX, minLeft, maxLeft);
            this.MoveStartPoint(new PointD(newX, start.Y), true);
            this.MoveEndPoint(new PointD(newX, end.Y), true);
            if (!MathHelper.IsNear(newX, from.X, 1e-05))
            {
                firstSegment.Top(newX);
            }
        }

        /// <summary>
        /// StartPoint is always set. The start shape's connector point is rewritten only when there
        /// is a start shape, the anchor is not Guid.Empty and the shape holds a connector point
        /// under that key; it gets newP mapped into the shape's sizing rectangle.
        /// </summary>
        private void MoveStartPoint(PointD newP, bool newVert)
        {
            if (this.StartObj != null && this.directStartConnName != Guid.Empty && this.StartObj.ConnectorPoints.ContainsKey(this.directStartConnName))
            {
                PointD location = ToUnitLocation(newP, this.StartObj.SizingRect, newVert);
                this.StartObj.ConnectorPoints[this.directStartConnName].UnitRelativeLocation = location;
            }
            this.StartPoint = newP;
        }

        /// <summary>
        /// Maps point a into the frame of sizing rectangle b, built from an origin and two axes
        /// taken from three of its corner accessors. A result with both coordinates in [0, 1] is
        /// returned as is.
        /// </summary>
        private static PointD ToUnitLocation(PointD a, object b, bool c)
        {
            var bounds = (ShapeBounds)b;
            PointD origin = bounds.wChI();
            PointD firstAxis = bounds.dCh9() - origin;
            PointD secondAxis = bounds.LChf() - origin;
            PointD connectorPointLocation = UnitMapping.RWyz(a, firstAxis, secondAxis, origin);
            if (!(connectorPointLocation.X > 1.0 || connectorPointLocation.X < 0.0 || connectorPointLocation.Y > 1.0 || connectorPointLocation.Y < 0.0))
            {
                return connectorPointLocation;
            }
            // Outside the unit square, c picks a step direction: (1, 0) when true, (0, 1)
            // otherwise. Mapping a one-unit step shows how much the mapped Y changes per step. The
            // parameters where it would reach 0 and 1 give candidate points along that direction
            // from a.
            PointD direction = c ? new PointD(1.0, 0.0) : new PointD(0.0, 1.0);
            PointD probe = UnitMapping.RWyz(a + direction, firstAxis, secondAxis, origin);

            double stepY = probe.Y - connectorPointLocation.Y;
            double toTop = -connectorPointLocation.Y / stepY;
            double toBottom = (1.0 - connectorPointLocation.Y) / stepY;
            PointD topHit = a + direction * toTop;
            bool topInside = topHit.X >= 0.0 && topHit.X <= 1.0;
            PointD bottomHit = a + direction * toBottom;
            bool bottomInside = bottomHit.X >= 0.0 && bottomHit.X <= 1.0;
            // The passing candidate with the smallest absolute parameter wins; starting best at
            // 10000 rejects parameters of that size or more. If no candidate passes, the
            // out-of-square mapped location is returned.
            double best = 10000.0;
            if (topInside && Math.Abs(toTop) < best)
            {
                best = toTop;
                connectorPointLocation = topHit;
            }
            if (bottomInside && Math.Abs(toBottom) < Math.Abs(best))
            {
                best = toBottom;
                connectorPointLocation = bottomHit;
            }

            // A second pass does the same for the left and right edges, competing against whatever
            // the first pass kept.
            double stepX = probe.Y - connectorPointLocation.Y;
            double toLeft = -connectorPointLocation.X / stepX;
            double toRight = (1.0 - connectorPointLocation.X) / stepX;
            PointD leftHit = a + direction * toLeft;
            bool leftInside = leftHit.Y >= 0.0 && leftHit.Y <= 1.0;
            PointD rightHit = a + direction * toRight;
            bool rightInside = rightHit.Y >= 0.0 && rightHit.Y <= 1.0;
            if (leftInside && Math.Abs(toLeft) < Math.Abs(best))
            {
                best = toLeft;
                connectorPointLocation = leftHit;
            }
            if (rightInside && Math.Abs(toRight) < Math.Abs(best))
            {
                connectorPointLocation = rightHit;
            }
            return connectorPointLocation;
        }

        /// <summary>
        /// Same rule as MoveStartPoint, applied to the end shape and directEndConnName.
        /// </summary>
        private void MoveEndPoint(PointD newP, bool newVert)
        {
            if (this.EndObj != null)
            {
                if (this.directEndConnName != Guid.Empty)
                {
                    if (this.EndObj.ConnectorPoints.ContainsKey(this.directEndConnName))
                    {
                        PointD location = ToUnitLocation(newP, this.EndObj.SizingRect, newVert);
                        this.EndObj.ConnectorPoints[this.directEndConnName].UnitRelativeLocation = location;
                    }
                }
            }
            this.EndPoint = newP;
        }

        /// <summary>
        /// Re-picks anchor b on shape a by position; a null shape, or one whose rotation is within
        /// 1e-05 of zero, leaves b unchanged.
        /// </summary>
        private static void FindNearestConnectorPoint(object a, ref Guid b)
        {
            if (a == null)
            {
                return;
            }
            ShapeBounds sizingRect = ((YJv.oJ2)a).SizingRect;
            if (MathHelper.IsZero(sizingRect.Rotation, 1e-05))
            {
                return;
            }
            BoundsRect boundingRect = sizingRect.BoundingRect;
            var points = new Dictionary<Guid, PointD>();
            points[ConnectorPoint.North] = sizingRect.hCho();
            points[ConnectorPoint.West] = sizingRect.eChK();
            points[ConnectorPoint.East] = sizingRect.yChj();
            points[ConnectorPoint.South] = sizingRect.kChp();
            Guid nearest = Guid.Empty;
            // If no side point comes closer than this start value, b ends up as Guid.Empty.
            double best = boundingRect.Height + boundingRect.Width + 10.0;
            bool compareX = false;
            // The current anchor picks the edge to match: North the top and South the bottom (Y
            // compared), West the left and East the right (X compared). Any other anchor leaves
            // side at 0 and compares Y.
            double side = 0.0;
            if (b.Equals(ConnectorPoint.North))
            {
                side = boundingRect.Top;
            }
            else if (b.Equals(ConnectorPoint.West))
            {
                side = boundingRect.Left;
                compareX = true;
            }
            else if (b.Equals(ConnectorPoint.East))
            {
                side = boundingRect.Right;
                compareX = true;
            }
            else if (b.Equals(ConnectorPoint.South))
            {
                side = boundingRect.Bottom;
            }
            foreach (KeyValuePair<Guid, PointD> pair in points)
            {
                PointD location = pair.Value;
                // Only the coordinate across the chosen edge counts. Example: top at 0 and side
                // points at Y 0, 50, 50 and 100 pick the point at Y 0. With the strict test, a tie
                // keeps the earlier point.
                double distance = Math.Abs((compareX ? location.X : location.Y) - side);
                if (distance < best)
                {
                    nearest = pair.Key;
                    best = distance;
                }
            }
            b = nearest;
        }

        /// <summary>
        /// Runs after the start point is set (StartPoint), with both ends in place: each end on a
        /// rotated shape is re-attached to the side point that now lies on the side its anchor
        /// names, since the side points turn with the shape. Ends on unrotated shapes, and free
        /// ends, keep their anchors.
        /// </summary>
        private void UpdateAnchors()
        {
            // Passing the anchor fields by ref lets the helper overwrite them in place.
            FindNearestConnectorPoint(this.StartObj, ref this.directStartConnName);
            FindNearestConnectorPoint(this.EndObj, ref this.directEndConnName);
        }

        /// <summary>
        /// CheckValidity compares this with StartPoint, and GetLastSegmentEnd likewise feeds its
        /// EndPoint check.
        /// </summary>
        internal PointD GetFirstSegmentStart()
        {
            return SequenceHelper.First<ConnectorSegment>((System.Collections.Generic.IEnumerable<ConnectorSegment>)this.segments).FromPoint;
        }
        internal PointD GetLastSegmentEnd()
        {
            return SequenceHelper.Last<ConnectorSegment>((System.Collections.Generic.IList<ConnectorSegment>)this.segments).ToPoint;
        }
        private void InitializeCaption()
        {
            // Sets Cya8 to the string table entry for a fixed key.
            this.Cya8 = StringTable.ULf1(332834);
        }

        /// <summary>
        /// Plain access to the startOrientation field; setting it moves no segment or end point.
        /// </summary>
        public Orientation StartPivotOrientation 
        { 
            get => this.startOrientation;
            set => this.startOrientation = value;
        }

        /// <summary>
        /// Plain access to the endOrientation field; setting it moves no segment or end point.
        /// </summary>
        public Orientation EndPivotOrientation
        {
            get => this.endOrientation;
            set => this.endOrientation = value;
        }
    }
}
