/*
 * Arc stored as a bounding rectangle with start and sweep angles in degrees. GetPointAt takes the
 * radius and both center offsets from Width alone, so it places points on a circle: X=0, Y=0,
 * Width=10 and angle 0 gives (10,5). The bounds pass the same angles in radians to GetArcBounds,
 * treat a negative sweep as counter-clockwise and use both Width and Height.
 */
using System;
using System.Collections.Generic;
using MathEx = global::Utilities.Numerics.NumericExtensions;
using PathDataType = Quaratia.Platform.Drawing.PathDataType;
using PointD = global::Quaratia.Geometry.Vector2D;
using SizeD = global::Geometry.Size2D;

namespace AAfl
{
    public partial class ShapePath
    {
        public class ArcSegment : PathSegment
        {
            public double X { get; }

            public double Y { get; }

            public double Width { get; }

            public double Height { get; }

            public double StartAngle { get; }

            public double SweepAngle { get; }

            public override PathDataType PathType => PathDataType.Arc;

            public override PointD GetStartPoint() => GetPointAt(StartAngle);

            public PointD GetEndPoint() => GetPointAt(StartAngle + SweepAngle);

            public override IEnumerable<PointD> GetBoundingPoints() => EllipticalArcSegment.GetArcBounds(MathEx.ToRadians(StartAngle), MathEx.ToRadians(StartAngle + SweepAngle), SweepAngle < 0.0, new PointD(X + Width * 0.5, Y + Height * 0.5), new SizeD(Width, Height));

            private PointD GetPointAt(double angle)
            {
                double radius = Width * 0.5;
                double centerX = X + radius;
                double centerY = Y + radius;
                double radians = MathEx.ToRadians(angle);
                return new PointD(radius * Math.Cos(radians) + centerX, radius * Math.Sin(radians) + centerY);
            }

            public ArcSegment(double x, double y, double width, double height, double startAngle, double sweepAngle)
            {
                X = x;
                Y = y;
                Width = width;
                Height = height;
                StartAngle = startAngle;
                SweepAngle = sweepAngle;
            }
        }
    }
}
