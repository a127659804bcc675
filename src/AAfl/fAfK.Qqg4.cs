/*
 * Holds a cubic Bézier as its control-point array. Its start is the first point, and its bounds
 * are the control points themselves, which enclose the curve. EndsRun starts true and is cleared
 * by AddBezierPath for chained segments.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        [DebuggerDisplay("{DebugString}")]
        public class BezierSegment : PathSegment
        {
            public bool EndsRun;

            public override PathDataType PathType => PathDataType.Bezier;

            public override PointD GetStartPoint() => ControlPoints[0];

            public override IEnumerable<PointD> GetBoundingPoints() => ControlPoints;

            public PointD[] ControlPoints { get; set; }

            /// <summary>
            /// Joins the formatted control points behind a prefix and separator fetched from
            /// lLQ0.ELQe.ULf1.
            /// </summary>
            private string DebugString
            {
                get
                {
                    string prefix = lLQ0.ELQe.ULf1(547130);
                    string separator = lLQ0.ELQe.ULf1(3172);
                    return prefix + string.Join(separator, ControlPoints.Select(p => p.Format()));
                }
            }

            public BezierSegment()
            {
                EndsRun = true;
            }
        }
    }
}
