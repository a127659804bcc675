using System;

namespace Quaratia.Platform
{
    /// <summary>
    /// Numeric helpers for geometry edits: rounding away from zero, tolerance checks and angles
    /// in degrees. The tolerance, where a caller leaves it out, is 1e-05.
    /// </summary>
    public static class MathHelper
    {
        public static double Round(double value, int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            return Math.Round(value, digits, mode);
        }

        public static double Max(double a, double b)
        {
            return Math.Max(a, b);
        }

        public static bool IsZero(double value, double tolerance = 1e-05)
        {
            return Math.Abs(value) <= tolerance;
        }

        public static double Abs(double value)
        {
            return Math.Abs(value);
        }

        public static double Clamp(double value, double minimum, double maximum)
        {
            if (value < minimum) return minimum;
            if (value > maximum) return maximum;
            return value;
        }

        /// <summary>
        /// AreClose, AreEqual and EpsEq all compare two values within the tolerance.
        /// </summary>
        public static bool AreClose(double a, double b, double tolerance = 1e-05)
        {
            return a == b || Math.Abs(a - b) <= tolerance;
        }

        public static bool AreEqual(double a, double b, double tolerance = 1e-05)
        {
            return AreClose(a, b, tolerance);
        }

        public static bool EpsEq(double a, double b, double tolerance = 1e-05)
        {
            return AreClose(a, b, tolerance);
        }

        public static bool IsNaN(double value)
        {
            return double.IsNaN(value);
        }

        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180d;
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
