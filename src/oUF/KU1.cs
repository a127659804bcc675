using System;
using System.Collections.Generic;

namespace oUF
{
    /// <summary>
    /// Number helpers of build B: tolerant comparisons, rounding, clamping, angles, unit
    /// conversions and index wrapping. Build A holds the same class readably as
    /// Utilities.Numerics.NumericExtensions; callers pass a tolerance of 1E-05 almost everywhere.
    /// </summary>
    public static class KU1
    {
        /// <summary>ToRadians: degrees to radians.</summary>
        public static double x2n0(this double degrees)
        {
            return degrees * 0.017453292519943295;
        }

        /// <summary>ToDegrees: radians to degrees.</summary>
        public static double Q2nC(this double radians)
        {
            return radians * 57.29577951308232;
        }

        /// <summary>Is 0 degrees: a remainder just under 360 also counts as zero.</summary>
        public static bool U2nt(this double angle)
        {
            if (g2cG(angle % 360d, 1e-05))
            {
                return true;
            }
            return h2c7(angle % 360d, 360d, 1e-05);
        }

        /// <summary>Is 90 degrees. The remainder keeps the sign, so -270 is not reported as 90.</summary>
        public static bool L2n8(this double angle)
        {
            return h2c7(angle % 360d, 90d, 1e-05);
        }

        /// <summary>Is 180 degrees.</summary>
        public static bool w2nz(this double angle)
        {
            return h2c7(angle % 360d, 180d, 1e-05);
        }

        /// <summary>Is 270 degrees.</summary>
        public static bool h2cr(this double angle)
        {
            return h2c7(angle % 360d, 270d, 1e-05);
        }

        /// <summary>IsNear: the two values differ by less than the tolerance.</summary>
        public static bool h2c7(this double value, double other, double tolerance = 1e-05)
        {
            return Math.Abs(value - other) < tolerance;
        }

        /// <summary>IsZero within the tolerance.</summary>
        public static bool g2cG(this double value, double tolerance = 1e-05)
        {
            return Math.Abs(value) < tolerance;
        }

        /// <summary>IsOne within the tolerance.</summary>
        public static bool c2cO(this double value, double tolerance = 1e-05)
        {
            return Math.Abs(value - 1d) < tolerance;
        }

        /// <summary>IsNear for floats.</summary>
        public static bool d2c2(this float value, float other, float tolerance = 1e-05f)
        {
            return Math.Abs(value - other) < tolerance;
        }

        /// <summary>IsNear for floats.</summary>
        public static bool AreClose(this float value, float other, float tolerance = 1e-05f)
        {
            return Math.Abs(value - other) < tolerance;
        }

        /// <summary>IsZero for floats.</summary>
        public static bool G2cg(this float value, float tolerance = 1e-05f)
        {
            return Math.Abs(value) < tolerance;
        }

        /// <summary>IsZero for floats.</summary>
        public static bool IsZero(this float value, float tolerance = 1e-05f)
        {
            return Math.Abs(value) < tolerance;
        }

        /// <summary>SnapToZero: values within 1E-05 of zero become exactly 0.</summary>
        public static double d2cY(this double value)
        {
            if (g2cG(value, 1e-05))
            {
                return 0d;
            }
            return value;
        }

        /// <summary>IsEven, with a tolerance; negative values count as well.</summary>
        public static bool o2cn(this double value)
        {
            if (g2cG(value % 2d, 1e-05))
            {
                return true;
            }
            if (h2c7(value % 2d, 2d, 1e-05))
            {
                return true;
            }
            return h2c7(value % 2d, -2d, 1e-05);
        }

        /// <summary>IsOdd: remainder 1 or -1 within the tolerance.</summary>
        public static bool k2cc(this double value)
        {
            double remainder = value % 2d;
            if (c2cO(remainder, 1e-05))
            {
                return true;
            }
            return c2cO(-remainder, 1e-05);
        }

        /// <summary>IsWhole: exact comparison with the rounded value, so 2.0000001 is not whole.</summary>
        public static bool x2cI(this double value)
        {
            return value == T2cE(value, 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>Round with the given digits and midpoint mode.</summary>
        public static double T2cE(this double value, int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            return Math.Round(value, digits, mode);
        }

        /// <summary>Round with the given digits and midpoint mode.</summary>
        public static double Round(this double value, int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
        {
            return Math.Round(value, digits, mode);
        }

        /// <summary>IsNaN.</summary>
        public static bool o2c1(this double value)
        {
            return double.IsNaN(value);
        }

        /// <summary>IsNaNOrInfinity: the value can't be used as a coordinate.</summary>
        public static bool W2cu(this double value)
        {
            if (double.IsNaN(value))
            {
                return true;
            }
            return double.IsInfinity(value);
        }

        /// <summary>Floor.</summary>
        public static double E2cl(this double value)
        {
            return Math.Floor(value);
        }

        /// <summary>Ceiling.</summary>
        public static double R2cR(this double value)
        {
            return Math.Ceiling(value);
        }

        /// <summary>Max of two doubles.</summary>
        public static double L2c5(this double value, double other)
        {
            return Math.Max(value, other);
        }

        /// <summary>Lower bound: the value, or min where the value is below it.</summary>
        public static double h2ce(this double value, double min)
        {
            return Math.Max(value, min);
        }

        /// <summary>Max of two ints.</summary>
        public static int a2cy(this int value, int other)
        {
            return Math.Max(value, other);
        }

        /// <summary>Min of two doubles.</summary>
        public static double v2cJ(this double value, double other)
        {
            return Math.Min(value, other);
        }

        /// <summary>Min of two ints.</summary>
        public static int z2c4(this int value, int other)
        {
            return Math.Min(value, other);
        }

        /// <summary>The largest of the values (NaN where none is given).</summary>
        public static double k2cd(params double[] values)
        {
            double result = double.NaN;
            foreach (double value in values)
            {
                if (double.IsNaN(result) || value > result)
                {
                    result = value;
                }
            }
            return result;
        }

        /// <summary>The smallest of the values (NaN where none is given).</summary>
        public static double F2ck(params double[] values)
        {
            double result = double.NaN;
            foreach (double value in values)
            {
                if (double.IsNaN(result) || value < result)
                {
                    result = value;
                }
            }
            return result;
        }

        /// <summary>
        /// Range: every integer from one end to the other, both included; counts down when to is
        /// below from, so (5, 3) yields 5, 4, 3.
        /// </summary>
        public static IEnumerable<int> t2cA(int from, int to)
        {
            if (to <= from)
            {
                for (int i = from; i >= to; i--)
                {
                    yield return i;
                }
            }
            else
            {
                for (int i = from; i <= to; i++)
                {
                    yield return i;
                }
            }
        }

        /// <summary>IsBetween for doubles; inclusive takes the ends in.</summary>
        public static bool Y2c6(this double value, double min, double max, bool inclusive = true)
        {
            if (inclusive)
            {
                return value >= min && value <= max;
            }
            return value > min && value < max;
        }

        /// <summary>IsBetween for ints; inclusive takes the ends in.</summary>
        public static bool a2cs(this int value, int min, int max, bool inclusive = true)
        {
            if (inclusive)
            {
                return value >= min && value <= max;
            }
            return value > min && value < max;
        }

        /// <summary>Clamp for doubles; where min is above max, min wins.</summary>
        public static double d2cx(this double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>Clamp for ints; where min is above max, min wins.</summary>
        public static int r2c9(this int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>NormalizeAngle: degrees into [0, 360).</summary>
        public static double l2cm(this double angle)
        {
            double remainder = angle % 360d;
            if (remainder < 0d)
            {
                return remainder + 360d;
            }
            return remainder;
        }

        /// <summary>PositiveModulo for ints: the remainder in [0, divisor).</summary>
        public static int b2cQ(this int value, int divisor)
        {
            int remainder = value % divisor;
            if (remainder >= 0)
            {
                return remainder;
            }
            return remainder + divisor;
        }

        /// <summary>RoundDownToMultiple: truncates toward zero to a multiple of step.</summary>
        public static double f2cL(double value, double step)
        {
            return value - value % step;
        }

        /// <summary>RoundDownToMultiple for ints: truncates toward zero to a multiple of step.</summary>
        public static int b2ch(int value, int step)
        {
            return value - value % step;
        }

        /// <summary>RoundUpToMultiple: 7 with step 3 gives 9.</summary>
        public static double m2co(double value, double step)
        {
            return Math.Ceiling(value / step) * step;
        }

        /// <summary>IsWithinMilliseconds: end comes at most that many milliseconds after start.</summary>
        public static bool S2cK(this DateTime start, DateTime end, double milliseconds)
        {
            TimeSpan elapsed = end - start;
            return elapsed.TotalMilliseconds <= milliseconds;
        }

        /// <summary>IsWithinSecondsOfNow, in local time.</summary>
        public static bool i2cf(this DateTime start, double seconds)
        {
            return S2cK(start, DateTime.Now, seconds * 1000d);
        }

        /// <summary>SecondsSince, in local time.</summary>
        public static double k2cT(this DateTime start)
        {
            TimeSpan elapsed = DateTime.Now - start;
            return elapsed.TotalMilliseconds / 1000d;
        }

        /// <summary>PointsToPixels at 96 pixels against 72 points an inch: 12 points give 16.</summary>
        public static double V2cZ(this double points)
        {
            return points * 96d / 72d;
        }

        /// <summary>PixelsToPoints at 72 points against 96 pixels an inch.</summary>
        public static double D2cP(this double pixels)
        {
            return pixels * 72d / 96d;
        }

        /// <summary>PixelsToPoints for an optional value; null stays null.</summary>
        public static double? n2ca(this double? pixels)
        {
            if (!pixels.HasValue)
            {
                return null;
            }
            return pixels.GetValueOrDefault() * 72d / 96d;
        }

        /// <summary>Order: min and max of two doubles.</summary>
        public static void G2cV(double first, double second, out double min, out double max)
        {
            if (first < second)
            {
                min = first;
                max = second;
            }
            else
            {
                min = second;
                max = first;
            }
        }

        /// <summary>Order for ints; equal values give the same min and max.</summary>
        public static void Y2cH(int first, int second, out int min, out int max)
        {
            if (first >= second)
            {
                min = second;
                max = first;
            }
            else
            {
                min = first;
                max = second;
            }
        }

        /// <summary>DaysUntil: days from now (local or UTC) to the date; negative once it is past.</summary>
        public static double G2cD(this DateTime date, bool utc = false)
        {
            DateTime now = utc ? DateTime.UtcNow : DateTime.Now;
            return (date - now).TotalDays;
        }

        /// <summary>IncrementWrap: the next index, back to 0 at count.</summary>
        public static void D2cv(this int count, ref int index)
        {
            index++;
            if (index == count)
            {
                index = 0;
            }
        }

        /// <summary>DecrementWrap: the previous index, 0 wraps to count - 1.</summary>
        public static void g2cX(this int count, ref int index)
        {
            index = index == 0 ? count - 1 : index - 1;
        }
    }
}
