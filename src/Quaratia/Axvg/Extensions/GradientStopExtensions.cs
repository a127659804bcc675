/*
 * Turns gradient stops into stops for a linear gradient across a shape. ToLinearGradientStops
 * scales the shape's RChr result by the two control points and passes them as start and end.
 * ProjectGradientStops measures each stop along that direction and returns a new list, built
 * eagerly.
 */
using System.Collections.Generic;
using Quaratia.Axvg.Graphics;
using Shape = nxqb.IPointQuad;
using GradientStop = QxQ9.WxQE;
using Point = Geometry.Vector2D;
using Math = System.Math;

namespace Quaratia.Axvg.Extensions
{
    internal static class GradientStopExtensions
    {
        internal static IEnumerable<GradientStop> ToLinearGradientStops(this IEnumerable<GradientStop> source, object shape, Point cpScale,
            Point cpPosition, out double angle)
        {
            var scaledStepPoint = ((Shape) shape).RChr()*cpScale;
            var scaledPositionPoint = ((Shape) shape).RChr()*cpPosition;
            return ProjectGradientStops(shape, scaledStepPoint, scaledPositionPoint, source, out angle);
        }

        private static IEnumerable<GradientStop> ProjectGradientStops(object shape, Point start, Point end,
            IEnumerable<GradientStop> source, out double angle)
        {
            var vector = end - start;
            // The angle is the direction from start to end, in degrees.
            angle = Quaratia.Platform.MathUtil.RadiansToDegrees(Math.Atan2(vector.Y, vector.X));
            var length = vector.LengthSquared();
            var projectedPoint1 = (start - ((Shape) shape).Center) * vector;
            var point = ((Shape) shape).wChI() - ((Shape) shape).Center;
            var projectedPoint2 = point * vector;
            // The larger absolute projection of the two points relative to the center is the
            // half-width of the span that becomes 0..1.
            var projectedRadius = Math.Max(Math.Abs(projectedPoint2), Math.Abs((((Shape) shape).dCh9() - ((Shape) shape).Center) * vector));

            var gradientStops = new List<GradientStop>();
            foreach (var gradientStop in source)
            {
                // Multiplying the offset by the squared length puts it in the same units as the
                // unnormalised dot products. Adding the radius and dividing by twice it maps
                // -radius..radius onto 0..1. For example, radius 10, projectedPoint1 -10 and an
                // offset term of 5 give 5/20 = 0.25. Results outside 0..1 are clamped.
                var num2 = (projectedPoint1 + gradientStop.umAQ()*length + projectedRadius)/(2.0*projectedRadius);
                if (num2 > 1.0)
                    num2 = 1.0;
                else if (num2 < 0.0)
                    num2 = 0.0;
                gradientStops.Add(new GradientStop(num2, gradientStop.Color));
            }
            return gradientStops;
        }
    }
}
