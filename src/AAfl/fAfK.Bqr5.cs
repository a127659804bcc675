/*
 * Describes an elliptical arc by its endpoints, size, direction and rotation, plus center, angles
 * and transform set after construction. Its bounds come from GetArcBounds, which ArcSegment also
 * uses. GetArcBounds finds which quadrants the arc crosses and pushes each side of the box out to
 * half the arc size only where a crossed quadrant reaches that side; otherwise the side stays at
 * the center.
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
        public class EllipticalArcSegment : PathSegment
        {
            public double StartX { get; }

            public double StartY { get; }

            public double EndX { get; }

            public double EndY { get; }

            public double Width { get; }

            public double Height { get; }

            public bool IsCounterClockwise { get; }

            public double Rotation { get; }

            public double StartAngle { get; set; }

            public double EndAngle { get; set; }

            public double CenterX { get; set; }

            public double CenterY { get; set; }

            /// <summary>
            /// Set by AddTransformedSegments to the matrix built for the box the arc was mapped
            /// into.
            /// </summary>
            public TransformSegment Transform { get; set; }

            public override PathDataType PathType => PathDataType.TrueArc;

            public override PointD GetStartPoint() => new PointD(StartX, StartY);

            public override IEnumerable<PointD> GetBoundingPoints() => GetArcBounds(StartAngle, EndAngle, IsCounterClockwise, new PointD(CenterX, CenterY), new SizeD(Width, Height));

            /// <summary>
            /// Angles are first normalized with wAJ5. Example: start 0.1 and end 2.0 radians,
            /// clockwise, cover quadrants 0 and 1. That gives X from center−w/2 to center+w/2 and Y
            /// from center to center+h/2. The box always contains the center.
            /// </summary>
            internal static IEnumerable<PointD> GetArcBounds(double startAngle, double endAngle, bool counterClockwise, PointD center, SizeD size)
            {
                double start = oAJZ.dAJX.wAJ5(startAngle);
                double end = oAJZ.dAJX.wAJ5(endAngle);
                int startQuadrant = GetQuadrant(start);
                int endQuadrant = GetQuadrant(end);
                bool[] covered = new bool[4];
                covered[startQuadrant] = true;
                covered[endQuadrant] = true;
                // Within one quadrant, (start > end) XOR counterClockwise means the arc wraps all
                // the way round, so all four quadrants count.
                if (startQuadrant == endQuadrant)
                {
                    if ((start > end) ^ counterClockwise)
                    {
                        covered[0] = covered[1] = covered[2] = covered[3] = true;
                    }
                }
                else
                {
                    int quadrant = startQuadrant;
                    // Walks from the start quadrant toward the end quadrant, backward for
                    // counter-clockwise arcs, marking each one passed; the end was marked above.
                    while (quadrant != endQuadrant)
                    {
                        covered[quadrant] = true;
                        if (counterClockwise)
                        {
                            MathEx.DecrementWrap(4, ref quadrant);
                        }
                        else
                        {
                            MathEx.IncrementWrap(4, ref quadrant);
                        }
                    }
                }
                double minX = !covered[1] && !covered[2] ? center.X : center.X - size.Width * 0.5;
                double maxX = !covered[0] && !covered[3] ? center.X : center.X + size.Width * 0.5;
                double minY = !covered[2] && !covered[3] ? center.Y : center.Y - size.Height * 0.5;
                double maxY = !covered[0] && !covered[1] ? center.Y : center.Y + size.Height * 0.5;
                return new PointD[]
                {
                    new PointD(minX, minY),
                    new PointD(minX, maxY),
                    new PointD(maxX, minY),
                    new PointD(maxX, maxY)
                };
            }

            /// <summary>
            /// Returns 0 for (0, π/2], 1 for (π/2, π] and for exactly −π, 2 for (−π, −π/2], and 3
            /// for (−π/2, 0].
            /// </summary>
            private static int GetQuadrant(double angle)
            {
                if (angle > 0.0)
                {
                    return angle > Math.PI / 2.0 ? 1 : 0;
                }
                if (angle == -Math.PI)
                {
                    return 1;
                }
                return angle > -Math.PI / 2.0 ? 3 : 2;
            }

            public EllipticalArcSegment(double startX, double startY, double endX, double endY, double width, double height, bool counterClockwise, double rotation)
            {
                StartX = startX;
                StartY = startY;
                EndX = endX;
                EndY = endY;
                Width = width;
                Height = height;
                IsCounterClockwise = counterClockwise;
                Rotation = rotation;
            }
        }
    }
}
