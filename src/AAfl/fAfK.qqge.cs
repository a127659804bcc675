/*
 * Ellipse given by its bounding rectangle. GetStartPoint returns the rectangle's center rather
 * than a point on the curve: X=0, Y=0, Width=10, Height=4 gives (5,2). The bounds are the four
 * rectangle corners.
 */
using System.Collections.Generic;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AAfl
{
    public partial class ShapePath
    {
        public class EllipseSegment : PathSegment
        {
            public double X { get; }

            public double Y { get; }

            public double Width { get; }

            public double Height { get; }

            public override PathDataType PathType => PathDataType.Ellipse;

            public override PointD GetStartPoint() => new PointD(X + Width / 2.0, Y + Height / 2.0);

            public override IEnumerable<PointD> GetBoundingPoints() => new PointD[4]
            {
            new PointD(X, Y),
            new PointD(X + Width, Y),
            new PointD(X, Y + Height),
            new PointD(X + Width, Y + Height)
            };

            public EllipseSegment(double x, double y, double width, double height)
            {
                X = x;
                Y = y;
                Width = width;
                Height = height;
            }
        }
    }
}
