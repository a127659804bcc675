using System;
using Shared.Numerics;
using Quaratia.Platform;

namespace Geometry
{
    /// <summary>
    /// The number helpers Size2D works its sides through; each forwards to the shared number
    /// extensions (the twin SizeD calls those directly) or to MathUtil.
    /// </summary>
    internal static class Misc
    {
        public static double Min(double a, double b)
        {
            return NumberExtensions.Min(a, b);
        }

        public static double Max(double a, double b)
        {
            return NumberExtensions.Max(a, b);
        }

        public static double Clamp(double value, double min, double max)
        {
            return NumberExtensions.Clamp(value, min, max);
        }

        public static double Round(double value, int digits, MidpointRounding mode)
        {
            return NumberExtensions.Round(value, digits, mode);
        }

        public static double Ceiling(double value)
        {
            return NumberExtensions.Ceiling(value);
        }

        /// <summary>
        /// Rounds the value down to a multiple of the step, as SizeD.Snap does for each side.
        /// </summary>
        public static double Floor(double value, double step)
        {
            return NumberExtensions.FloorToMultiple(value, step);
        }

        public static double Abs(double value)
        {
            return NumberExtensions.Abs(value);
        }

        public static bool ApproxEqual(double a, double b, double tolerance)
        {
            return MathUtil.ApproxEqual(a, b, tolerance);
        }

        /// <summary>
        /// An infinite value becomes the largest finite value of the same sign; NaN and finite
        /// values are returned as they are.
        /// </summary>
        public static double ToNonInfinity(double value)
        {
            if (double.IsPositiveInfinity(value)) return double.MaxValue;
            if (double.IsNegativeInfinity(value)) return double.MinValue;
            return value;
        }
    }
}
