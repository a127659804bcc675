using System;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// A location relative to a shape's sizing rect: (0, 0) is its top left corner and (1, 1) its
    /// bottom right one, so the point keeps its place when the shape is resized.
    /// </summary>
    public struct UnitPoint
    {
        private const double Tolerance = 1E-05;

        public UnitPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// True when the point lies on a side of the unit square (a coordinate at 0 or 1).
        /// </summary>
        public bool IsOnEdge()
        {
            return Math.Abs(X) < Tolerance || Math.Abs(X - 1.0) < Tolerance
                || Math.Abs(Y) < Tolerance || Math.Abs(Y - 1.0) < Tolerance;
        }

        public static implicit operator UnitPoint(global::Geometry.Vector2D point)
        {
            return new UnitPoint(point.X, point.Y);
        }

        public static implicit operator global::Geometry.Vector2D(UnitPoint point)
        {
            return new global::Geometry.Vector2D(point.X, point.Y);
        }
    }
}
