/*
 * Bézier segment holding several control points, which also serve as its bounds; it has no single
 * start point, and asking for one throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        public class PolyBezierSegment : PathSegment
        {
            public override PathDataType PathType => PathDataType.PolyBezier;

            public override PointD GetStartPoint()
            {
                throw new NotSupportedException();
            }

            public override IEnumerable<PointD> GetBoundingPoints() => ControlPoints;

            public PointD[] ControlPoints { get; set; }
        }
    }
}
