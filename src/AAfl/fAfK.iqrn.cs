/*
 * Base of every segment kind: each reports its PathType, a start point, and the points used to
 * bound it.
 */
using System.Collections.Generic;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        public abstract class PathSegment
        {
            public abstract PathDataType PathType { get; }

            public abstract PointD GetStartPoint();

            public abstract IEnumerable<PointD> GetBoundingPoints();
        }
    }
}
