/*
 * Carries a transform matrix in the segment list. It has no geometry of its own, so its bounds are
 * empty and GetStartPoint throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Matrix = VAvR.IAvC;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        public class TransformSegment : PathSegment
        {
            public override PathDataType PathType => PathDataType.Transform;

            public override PointD GetStartPoint() => throw new NotSupportedException();

            public override IEnumerable<PointD> GetBoundingPoints() => new List<PointD>();

            public Matrix Matrix { get; }

            public TransformSegment(Matrix matrix)
            {
                Matrix = matrix;
            }
        }
    }
}
