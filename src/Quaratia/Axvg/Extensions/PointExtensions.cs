using Quaratia.Axvg.Graphics;
using Math = System.Math;

namespace Quaratia.Axvg.Extensions
{
    internal static class PointExtensions
    {
        internal static double AngleTo(this Point a, Point b)
        {
            return (b - a).Angle();
        }

        internal static double Angle(this Point a)
        {
            // Atan2 gives radians in -π..π, with the Y argument first; the result is in degrees.
            return Quaratia.Platform.MathUtil.RadiansToDegrees(Math.Atan2(a.Y, a.X));
        }

        internal static double Dot(this Point a, Point b)
        {
            // Zero when the two vectors are perpendicular; used for projections and right-angle
            // tests.
            return a.X*b.X + a.Y*b.Y;
        }
    }
}
