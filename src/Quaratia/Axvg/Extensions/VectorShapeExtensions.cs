/*
 * Recognises simple shapes from path data. IsEllipse and IsBezierRectangle need a PathShape with
 * exactly one closed path of four segments. IsEllipse then checks each segment's handles against
 * Kappa. IsBezierRectangle checks only the segment end points for right angles, and IsCircle adds
 * a square-bounds test on top of IsEllipse. Every tolerance is a fixed absolute 0.001.
 */
using System;
using System.Linq;
using Quaratia.Axvg.Graphics;
using Math = System.Math;

namespace Quaratia.Axvg.Extensions
{
    internal static class VectorShapeExtensions
    {
        /// <summary>
        /// 4/3·(√2−1) ≈ 0.5523 is the standard handle-length ratio for approximating a quarter
        /// circle with a cubic Bézier.
        /// </summary>
        private static readonly double Kappa = 1.3333333333333333*(Math.Sqrt(2.0) - 1.0);

        public static bool IsEllipse(this Shape shape)
        {
            var pathShape = shape as PathShape;
            if (pathShape == null || pathShape.Paths == null || pathShape.Paths.Length != 1)
                return false;
            var path = pathShape.Paths[0];
            if (!path.Closed || path.Data == null)
                return false;
            // All four segments must pass; a single straight or non-Bézier segment rejects the
            // shape.
            return path.Data.Length == 4 && path.Data.All(segment => IsEllipseArc(segment));
        }

        /// <summary>
        /// An ellipse (as IsEllipse) whose bounds are square, within the same 0.001 as the arc test.
        /// </summary>
        public static bool IsCircle(this Shape shape)
        {
            return IsEllipse(shape) && Math.Abs(shape.Rect.Size.Width - shape.Rect.Size.Height) < 1.0/1000.0;
        }

        public static bool IsEllipseArc(this PathData path)
        {
            var bezierData = path as BezierData;
            if (bezierData == null)
                return false;
            var higherHandle = bezierData.HigherHandle;
            if (higherHandle == null)
                return false;
            var point1 = higherHandle.Value;
            var lowerHandle = bezierData.LowerHandle;
            if (lowerHandle == null)
                return false;
            var point2 = lowerHandle.Value;
            // The horizontal and vertical spans between the two handles must differ by Kappa
            // within 0.001. Handles at (0,0) and (0.5523,0) differ by 0.5523, which passes. Both
            // handles must be present.
            return Math.Abs(Math.Abs(Math.Abs(point1.X - point2.X) - Math.Abs(point1.Y - point2.Y)) - Kappa) < 1.0/1000.0;
        }

        public static bool IsBezierRectangle(this Shape shape)
        {
            var pathShape = shape as PathShape;
            if (pathShape == null || pathShape.Paths == null || pathShape.Paths.Length != 1)
                return false;
            var path = pathShape.Paths[0];
            if (!path.Closed || path.Data == null)
                return false;
            var data = path.Data;
            if (data.Length == 4)
            {
                // Any segment that is not a BezierData rejects the shape before the casts below.
                if (Enumerable.Any(data, segment => !(segment is BezierData)))
                    return false;
                var to1 = ((BezierData) data[0]).To;
                var to2 = ((BezierData) data[1]).To;
                var to3 = ((BezierData) data[2]).To;
                var to4 = ((BezierData) data[3]).To;
                // Only the four end points are compared; the handles are never inspected.
                return IsRectangle(to1, to2, to3, to4);
            }
            return false;
        }

        private static bool IsRectangle(Point A, Point B, Point C, Point D)
        {
            // Each ordering keeps D last and rotates A, B and C, so it tests which corners are
            // adjacent.
            return IsRectangleInOrder(A, B, C, D) || IsRectangleInOrder(B, C, A, D) || IsRectangleInOrder(C, A, B, D);
        }

        private static bool IsRectangleInOrder(Point A, Point B, Point C, Point D)
        {
            return IsRightAngle(A, B, C) && IsRightAngle(B, C, D) && IsRightAngle(C, D, A);
        }

        private static bool IsRightAngle(Point A, Point B, Point C)
        {
            // This is the dot product of B−A and B−C at vertex B, accepted when it is at most
            // 0.001.
            return (B.X - A.X)*(B.X - C.X) + (B.Y - A.Y)*(B.Y - C.Y) <= 1.0/1000.0;
        }
    }
}
