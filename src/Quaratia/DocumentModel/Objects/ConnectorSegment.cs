/*
 * Models one straight piece of a connector as two points in unit coordinates and derives its
 * orientation, direction and length from them. Orientation counts the segment as axis-aligned when
 * the X or Y values differ by less than 0.01. Direction then reads which way the points run along
 * that axis. Left and Top move a segment across its axis by setting both ends at once.
 */
using Quaratia.Platform;
using System;
using System.Linq;

namespace Quaratia.DocumentModel.Objects
{
    public class ConnectorSegment : pxsC.gxsT
    {
        public ConnectorSegment(gzw.qzn context, Guid guid)
            : base(context, guid)
        {}

        public ConnectorSegment(gzw.qzn context, UnitPoint from, UnitPoint to)
            : base(context)
        {
            fromPoint = from;
            toPoint = to;
        }

        /// <summary>
        /// Read by Connector.CheckValidity: while any segment of a connector has it set, the
        /// connector's segments count as needing to be built again. Nothing in the tree sets it
        /// yet, so it stays false.
        /// </summary>
        public bool isDraggable;

        private UnitPoint fromPoint;
        public UnitPoint FromPoint
        {
            get { return fromPoint; }
            set
            {
                fromPoint = value;
            }
        }

        private UnitPoint toPoint;
        public UnitPoint ToPoint
        {
            get { return toPoint; }
            set
            {
                toPoint = value;
            }
        }

        public Orientation Orientation
        {
            get {
                // X is checked first, so a segment shorter than 0.01 on both axes counts as
                // Vertical.
                if (Math.Abs(ToPoint.X - FromPoint.X) < .01)
                    return Orientation.Vertical;
                if (Math.Abs(ToPoint.Y - FromPoint.Y) < .01)
                    return Orientation.Horizontal;
                return Orientation.None;
            }
        }

        public Direction Direction
        {
            get {
                var o = Orientation;
                var p = FromPoint;
                if (G2e.a2K.Horizontal(o)){
                    // Equal coordinates take the first branch, so a zero-length horizontal segment
                    // gives Left.
                    if(p.X <= ToPoint.X){
                        return Direction.Left;
                    }
                    return Direction.Right;
                } else if (G2e.a2K.Vertical(o)){
                    if (p.Y <= ToPoint.Y){
                        return Direction.Up;
                    }
                    return Direction.Down;
                } else {
                    return Direction.None;
                }
            }
        }

        /// <summary>
        /// The distance between the FromPoint and the ToPoint
        /// </summary>
        public double Length
        {
            get{
                var p = ToPoint;
                var q = FromPoint;
                // Takes the larger of the two axis differences, which is the true length for
                // horizontal and vertical segments: (0,0) to (0,3) gives 3.
                return Math.Max(Math.Abs(p.X - q.X), Math.Abs(p.Y - q.Y));
            }
        }

        public override string TypeName
        {
            get { return "connector segment"; }
        }

        /// <summary>
        /// Sets both ends to the same X, which shifts a vertical segment sideways and keeps its
        /// length; Top does the same with Y.
        /// </summary>
        public void Left(double x){
            FromPoint = new UnitPoint(x, FromPoint.Y);
            ToPoint = new UnitPoint(x, ToPoint.Y);
        }

        public void Top(double y){
            FromPoint = new UnitPoint(FromPoint.X, y);
            ToPoint = new UnitPoint(ToPoint.X, y);
        }
    }
}
