/*
 * Close marker that ends a figure. It has no points, so its bounds are empty and GetStartPoint
 * throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        public class CloseSegment : PathSegment
        {
            public override PathDataType PathType => PathDataType.Close;

            public override PointD GetStartPoint() => throw new NotSupportedException();

            public override IEnumerable<PointD> GetBoundingPoints() => new List<PointD>();
        }
    }
}
