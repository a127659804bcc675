/*
 * Straight segment between two points. The start point is Start, the bounds are both endpoints,
 * and the debugger display shows the two together.
 */
using System.Collections.Generic;
using System.Diagnostics;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        [DebuggerDisplay("LineData S:{Start} E:{End}")]
        public class LineSegment : PathSegment
        {
            public PointD Start { get; }

            public PointD End { get; }

            public override PathDataType PathType => PathDataType.Line;

            public override PointD GetStartPoint() => Start;

            public override IEnumerable<PointD> GetBoundingPoints() => new PointD[2]
            {
            Start,
            End
            };

            public LineSegment(PointD start, PointD end)
            {
                Start = start;
                End = end;
            }
        }
    }
}
