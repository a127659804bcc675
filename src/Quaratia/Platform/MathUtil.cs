using System;
using System.Linq;

namespace Quaratia.Platform
{
    /// <summary>
    /// Small numeric helpers of the readable code: comparisons within a tolerance, rounding away
    /// from zero, clamping and angle conversions. The tolerance, where a caller leaves it out, is
    /// 1e-05, the value the callers pass almost everywhere.
    /// </summary>
    public static class MathUtil
    {
        private const double DefaultTolerance = 1e-05;

        public static bool AreClose(double a, double b, double tolerance = DefaultTolerance)
        {
            return Math.Abs(a - b) < tolerance;
        }

        public static bool ApproxEqual(double a, double b, double tolerance = DefaultTolerance)
        {
            return AreClose(a, b, tolerance);
        }

        public static bool IsZero(double a, double tolerance = DefaultTolerance)
        {
            return Math.Abs(a) < tolerance;
        }

        public static bool IsNonZero(double a, double tolerance = DefaultTolerance)
        {
            return !IsZero(a, tolerance);
        }

        /// <summary>True when a is below b or within the tolerance of it.</summary>
        public static bool LessThanOrClose(double a, double b, double tolerance = DefaultTolerance)
        {
            return a < b || AreClose(a, b, tolerance);
        }

        public static bool IsNearZero(double a, double tolerance = DefaultTolerance)
        {
            return IsZero(a, tolerance);
        }

        public static bool NearlyZero(double a, double tolerance = DefaultTolerance)
        {
            return IsZero(a, tolerance);
        }

        public static bool IsNegligible(double a, double tolerance = DefaultTolerance)
        {
            return IsZero(a, tolerance);
        }

        public static bool IsOne(double a, double tolerance = DefaultTolerance)
        {
            return AreClose(a, 1d, tolerance);
        }

        public static bool IsNaN(double a)
        {
            return double.IsNaN(a);
        }

        /// <summary>
        /// A value that was never set is kept as NaN.
        /// </summary>
        public static bool IsUndefined(double a)
        {
            return double.IsNaN(a);
        }

        /// <summary>
        /// True when the remainder by 2 is within the tolerance of 1 (or -1 for a negative value),
        /// so a 1 or 3 pixel line is odd and a 2 pixel or 1.4 pixel one is not.
        /// </summary>
        public static bool IsOdd(double a)
        {
            double remainder = a % 2d;
            return IsOne(remainder) || IsOne(-remainder);
        }

        /// <summary>
        /// The angle checks take degrees and look at the remainder of a full turn, so 450 counts as
        /// 90. A negative angle keeps its sign through the remainder and only matches 0.
        /// </summary>
        public static bool IsAngle0(double degrees)
        {
            double rest = degrees % 360d;
            return IsZero(rest) || AreClose(rest, 360d);
        }

        public static bool IsAngle90(double degrees)
        {
            return AreClose(degrees % 360d, 90d);
        }

        public static bool IsAngle180(double degrees)
        {
            return AreClose(degrees % 360d, 180d);
        }

        public static bool IsAngle270(double degrees)
        {
            return AreClose(degrees % 360d, 270d);
        }

        public static double Round(double value, int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            return Math.Round(value, digits, mode);
        }

        public static double RoundDigits(double value, int digits = 0)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }

        public static double Ceiling(double value)
        {
            return Math.Ceiling(value);
        }

        public static double Abs(double value)
        {
            return Math.Abs(value);
        }

        public static double Max(double a, double b)
        {
            return Math.Max(a, b);
        }

        public static double Max(params double[] values)
        {
            return values.Max();
        }

        /// <summary>
        /// The value, raised to the minimum where it falls below it.
        /// </summary>
        public static double AtLeast(double value, double minimum)
        {
            return Math.Max(value, minimum);
        }

        public static int Clamp(int value, int minimum, int maximum)
        {
            return Math.Max(minimum, Math.Min(maximum, value));
        }

        public static double Clamp(double value, double minimum, double maximum)
        {
            return Math.Max(minimum, Math.Min(maximum, value));
        }

        /// <summary>
        /// Whether the value lies between the bounds; the bounds themselves count only when
        /// inclusive is true.
        /// </summary>
        public static bool InRange(int value, int minimum, int maximum, bool inclusive = true)
        {
            return inclusive ? value >= minimum && value <= maximum : value > minimum && value < maximum;
        }

        /// <summary>
        /// Orders two values, so that min is never greater than max.
        /// </summary>
        public static void MinMax(double a, double b, out double min, out double max)
        {
            if (a <= b)
            {
                min = a;
                max = b;
            }
            else
            {
                min = b;
                max = a;
            }
        }

        public static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180d;
        }

        public static double RadiansToDegrees(double radians)
        {
            return radians * 180d / Math.PI;
        }

        /// <summary>
        /// Radians to degrees, as RadiansToDegrees.
        /// </summary>
        public static double ToDegrees(double radians)
        {
            return RadiansToDegrees(radians);
        }

        /// <summary>
        /// The same angle in degrees brought into 0 (inclusive) to 360 (exclusive), so -90 gives
        /// 270 and 450 gives 90.
        /// </summary>
        public static double NormalizeAngle(double degrees)
        {
            double result = degrees % 360d;
            if (result < 0d)
            {
                result += 360d;
            }
            return result;
        }
    }
}
