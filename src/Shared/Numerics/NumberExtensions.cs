/*
 * Static helpers, mostly extension methods on double, float, int and DateTime, for angle
 * conversion and quadrant tests, tolerance-based comparison (default tolerance 0.00001), rounding
 * and tolerant floor/ceiling, range and clamp checks, non-negative modulo, point/pixel conversion,
 * clock-relative time spans and wrap-around index stepping. The angle and parity tests build on
 * IsNear, IsZero and IsOne, and NormalizeAngle builds on Mod. The class has no fields, so calls
 * share no state and can come in any order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Numerics {
    public static class NumberExtensions {

        /// <summary>
        /// Multiplies by π/180, so 180 becomes π.
        /// </summary>
        public static double ToRadians(this double degrees) {
            return degrees * (Math.PI / 180d);
        }
        public static double ToDegrees(this double radians) {
            return radians * (180d / Math.PI);
        }

        /// <summary>
        /// The C# % operator keeps the sign of the dividend, so 450 gives 90 (true) but -270 gives
        /// -270 (false).
        /// </summary>
        public static bool IsAngle90(this double angle) {
            return IsNear(angle % 360, 90);
        }

        /// <summary>
        /// A remainder just under 360, such as 359.999999, also counts as 0.
        /// </summary>
        public static bool IsAngle0(this double angle) {
            if (IsZero(angle % 360)) {
                return true;
            }
            return IsNear(angle % 360, 360);
        }

        public static bool IsAngle180(this double angle) {
            return IsNear(angle % 360, 180);
        }

        public static bool IsAngle270(this double angle) {
            return IsNear(angle % 360, 270);
        }

        public static double Root(this double value, double degree) {
            return Math.Pow(value, 1 / degree);
        }

        /// <summary>
        /// The comparison is strict, so a difference exactly equal to the tolerance gives false.
        /// </summary>
        public static bool IsNear(this double value, double other, double tolerance=0.00001) {
            return Math.Abs(value - other) < tolerance;
        }

        public static bool IsZero(this double value, double tolerance=0.00001) {
            return Math.Abs(value) < tolerance;
        }

        public static bool IsOne(this double value, double tolerance=0.00001) {
            return Math.Abs(value - 1) < tolerance;
        }

        public static bool IsNear(this float value, float other, float tolerance=0.00001f) {
            return Math.Abs(value - other) < tolerance;
        }

        public static bool IsZero(this float value, float tolerance = 0.00001f) {
            return Math.Abs(value) < tolerance;
        }

        /// <summary>
        /// value - 1d is computed in double, and the float tolerance is widened to double for the
        /// comparison.
        /// </summary>
        public static bool IsOne(this float value, float tolerance = 0.00001f) {
            return Math.Abs(value - 1d) < tolerance;
        }

        /// <summary>
        /// Snaps values within the default tolerance to 0, e.g. 1e-7 becomes 0.
        /// </summary>
        public static double ZeroIfNear(this double value) {
            if (IsZero(value)) {
                return 0;
            }
            return value;
        }

        /// <summary>
        /// value % 2 lies strictly between -2 and 2 with the sign of value, so the checks near 2
        /// and -2 catch values just short of an even number: 3.9999999 % 2 ≈ 1.9999999, which is
        /// near 2, so it returns true.
        /// </summary>
        public static bool IsEven(this double value) {
            if (IsZero(value % 2)) {
                return true;
            }
            if (IsNear(value % 2, 2)) {
                return true;
            }
            return IsNear(value % 2, -2);
        }

        /// <summary>
        /// Negating the remainder handles negative input: -3 % 2 is -1, and -(-1) is near 1.
        /// </summary>
        public static bool IsOdd(this double value) {
            double remainder = value % 2;
            if (IsOne(remainder)) {
                return true;
            }
            return IsOne(-remainder);
        }

        /// <summary>
        /// Exact comparison with no tolerance, so 2.0000001 returns false.
        /// </summary>
        public static bool IsInteger(this double value) {
            return value == value.Round();
        }

        /// <summary>
        /// Defaults to AwayFromZero rather than Math.Round's to-even default: 2.5 gives 3 and -2.5
        /// gives -3.
        /// </summary>
        public static double Round(this double value, int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero) {
            return Math.Round(value, digits, mode);
        }
        public static double RoundTo(this double value, int digits = 0) {
            return value.Round(digits);
        }

        public static bool IsNaN(this double value) {
            return double.IsNaN(value);
        }

        public static bool IsNaNOrInfinity(this double value) {
            if (double.IsNaN(value)) {
                return true;
            }
            return double.IsInfinity(value);
        }

        public static double Floor(this double value) {
            return Math.Floor(value);
        }

        public static double Ceiling(this double value) {
            return Math.Ceiling(value);
        }

        /// <summary>
        /// If value sits just below the next integer, its fractional part is near 1 and value comes
        /// back unrounded: for 2.999999 the floor is 2, the difference 0.999999 passes IsOne, and
        /// 2.999999 is returned.
        /// </summary>
        public static double FloorTolerant(this double value) {
            double floor = Math.Floor(value);
            if (IsOne(value - floor)) {
                return value;
            }
            return floor;
        }

        /// <summary>
        /// The mirror case: for 3.000001 the ceiling is 4, 4 - 3.000001 passes IsOne, and 3.000001
        /// is returned.
        /// </summary>
        public static double CeilingTolerant(this double value) {
            double ceiling = Math.Ceiling(value);
            if (IsOne(ceiling - value)) {
                return value;
            }
            return ceiling;
        }

        public static double Abs(this double value) {
            return Math.Abs(value);
        }
        public static int Abs(this int value) {
            return Math.Abs(value);
        }

        public static double Max(this double value, double other) {
            return Math.Max(value, other);
        }
        public static int Max(this int value, int other) {
            return Math.Max(value, other);
        }

        public static double Min(this double value, double other) {
            return Math.Min(value, other);
        }
        public static int Min(this int value, int other) {
            return Math.Min(value, other);
        }

        /// <summary>
        /// LINQ Max and Min throw InvalidOperationException when called with no arguments.
        /// </summary>
        public static double MaxOf(params double[] args) {
            return args.Max();
        }
        public static double MinOf(params double[] args) {
            return args.Min();
        }
        /// <summary>
        /// A lazy sequence inclusive at both ends that counts down when to &lt; from, e.g. Range(3,
        /// 1) yields 3, 2, 1. Equal bounds take the else branch and yield one value.
        /// </summary>
        public static IEnumerable<int> Range(int from, int to) {
            if (to > from) {
                for (int i = from; i <= to; i++) {
                    yield return i;
                }
            } else {
                for (int i = from; i >= to; i--) {
                    yield return i;
                }
            }
        }

        /// <summary>
        /// The negated form returns false for a NaN value.
        /// </summary>
        public static bool IsBetween(this double value, double min, double max, bool inclusive=true) {
            if (inclusive) {
                if (!(value >= min)) {
                    return false;
                }
                return value <= max;
            }
            if (!(value > min)) {
                return false;
            }
            return value < max;
        }

        public static bool IsBetween(this int value, int min, int max, bool inclusive=true) {
            if (inclusive) {
                if (value < min) {
                    return false;
                }
                return value <= max;
            }
            if (!(value > min)) {
                return false;
            }
            return value < max;
        }

        /// <summary>
        /// Max is applied last, so min wins when min &gt; max: Clamp(5, 10, 0) gives Min(0, 5) = 0,
        /// then Max(10, 0) = 10.
        /// </summary>
        public static double Clamp(this double value, double min, double max) {
            return Math.Max(min, Math.Min(max, value));
        }
        public static int Clamp(this int value, int min, int max) {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// Maps into [0, 360): -90 becomes 270 through Mod.
        /// </summary>
        public static double NormalizeAngle(this double angle) {
            return angle.Mod(360);
        }

        /// <summary>
        /// Shifts a negative remainder up by one divisor so a positive divisor gives a result in
        /// [0, divisor). For example, -90 % 360 is -90, and adding 360 gives 270.
        /// </summary>
        public static double Mod(this double value, int divisor) {
            double remainder = value % divisor;
            if (remainder < 0) {
                return remainder + divisor;
            }
            return remainder;
        }

        public static int Mod(this int value, int divisor) {
            int remainder = value % divisor;
            if (remainder < 0) {
                return remainder + divisor;
            }
            return remainder;
        }

        /// <summary>
        /// Subtracting the remainder rounds toward zero: (7, 3) gives 6, and (-7, 3) gives -7 -
        /// (-1) = -6.
        /// </summary>
        public static double FloorToMultiple(double value, double step) {
            return value - value % step;
        }

        public static int FloorToMultiple(int value, int step) {
            return value - value % step;
        }

        /// <summary>
        /// (7, 3) gives Ceiling(2.33…) * 3 = 9.
        /// </summary>
        public static double CeilingToMultiple(double value, double step) {
            return Math.Ceiling(value / step) * step;
        }

        /// <summary>
        /// If end is before start, the elapsed time is negative and the result is true.
        /// </summary>
        public static bool IsWithin(this DateTime start, DateTime end, double milliseconds) {
            TimeSpan elapsed = end - start;
            return elapsed.TotalMilliseconds <= milliseconds;
        }

        /// <summary>
        /// Measures against the local clock, DateTime.Now.
        /// </summary>
        public static bool IsWithinSecondsOfNow(this DateTime start, double seconds) {
            return start.IsWithin(DateTime.Now, seconds * 1000);
        }
        public static double SecondsSince(this DateTime start) {
            TimeSpan elapsed = DateTime.Now - start;
            return elapsed.TotalMilliseconds / 1000;
        }

        /// <summary>
        /// Uses 96 pixels per 72 points, so 12 points gives 16 pixels.
        /// </summary>
        public static double PointsToPixels(this double points) {
            return points * 96 / 72;
        }
        public static double PixelsToPoints(this double pixels) {
            return pixels * 72 / 96;
        }
        public static float PointsToPixels(this float points) {
            return points * 96 / 72;
        }
        public static float PixelsToPoints(this float pixels) {
            return pixels * 72 / 96;
        }

        /// <summary>
        /// The lifted operators return null for null input.
        /// </summary>
        public static double? PointsToPixels(this double? points) {
            return points * 96 / 72;
        }
        public static double? PixelsToPoints(this double? pixels) {
            return pixels * 72 / 96;
        }

        /// <summary>
        /// On a tie, lower takes second. The values are equal, so the outputs match either way.
        /// </summary>
        public static void Order(int first, int second, out int lower, out int upper) {
            if (first >= second) {
                lower = second;
                upper = first;
                return;
            }
            lower = first;
            upper = second;
        }

        public static void Order(double first, double second, out double lower, out double upper) {
            if (first < second) {
                lower = first;
                upper = second;
                return;
            }
            lower = second;
            upper = first;
        }

        /// <summary>
        /// DateTime subtraction ignores Kind, so utc only picks which clock date is compared with.
        /// Dates in the past give a negative count.
        /// </summary>
        public static double DaysUntil(this DateTime date, bool utc = false) {
            DateTime now = utc ? DateTime.UtcNow : DateTime.Now;
            TimeSpan span = date - now;
            return span.TotalDays;
        }
        public static double DaysSince(this DateTime date, bool utc = false) {
            DateTime now = utc ? DateTime.UtcNow : DateTime.Now;
            TimeSpan span = now - date;
            return span.TotalDays;
        }

        /// <summary>
        /// Wraps only on exact equality with count, so index is expected in [0, count). With count
        /// 3, index 2 becomes 0.
        /// </summary>
        public static void IncrementWrap(int count, ref int index) {
            index++;
            if (index == count) {
                index = 0;
            }
        }

        /// <summary>
        /// With count 3, index 0 becomes 2.
        /// </summary>
        public static void DecrementWrap(int count, ref int index) {
            index = index == 0 ? count - 1 : index - 1;
        }
    }
}
