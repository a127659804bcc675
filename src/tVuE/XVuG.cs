using System;
using System.Collections.Generic;

namespace tVuE
{
    /// <summary>
    /// Build A's number helpers. The readable twin is build B's MathUtilities.MathExtensions
    /// (src/MathUtilities/MathExtensions.cs); each member here follows the twin member named in its
    /// summary, under the name build A's callers use.
    /// </summary>
    public static class XVuG
    {
        /// <summary>Degrees to radians (ToRadians).</summary>
        public static double wVuw(this double a)
        {
            return a * Math.PI / 180d;
        }

        /// <summary>Radians to degrees (ToDegrees).</summary>
        public static double fVut(this double a)
        {
            return a * 180d / Math.PI;
        }

        /// <summary>
        /// The angle is a quarter turn (Is90Degrees). % keeps the sign of the dividend, so only
        /// non-negative angles reach 90 here.
        /// </summary>
        public static bool vVud(this double a)
        {
            return bVuf(a % 360, 90);
        }

        /// <summary>
        /// The angle is a whole turn, or none (Is360Degrees): the remainder lies in (-360, 360), so
        /// a full turn comes back near 0 or, after rounding error, just under 360.
        /// </summary>
        public static bool jVum(this double a)
        {
            return cVuv(a % 360) || bVuf(a % 360, 360);
        }

        /// <summary>The angle is a half turn (Is180Degrees).</summary>
        public static bool MVuh(this double a)
        {
            return bVuf(a % 360, 180);
        }

        /// <summary>The angle is three quarter turns (Is270Degrees).</summary>
        public static bool fVuo(this double a)
        {
            return bVuf(a % 360, 270);
        }

        /// <summary>The two numbers differ by less than the tolerance (IsClose).</summary>
        public static bool bVuf(this double a, double b, double tolerance = 0.00001)
        {
            return Math.Abs(a - b) < tolerance;
        }

        /// <summary>The number is within the tolerance of 0 (IsZero).</summary>
        public static bool cVuv(this double a, double tolerance = 0.00001)
        {
            return Math.Abs(a) < tolerance;
        }

        /// <summary>The number is within the tolerance of 1 (IsOne).</summary>
        public static bool yVun(this double a, double tolerance = 0.00001)
        {
            return Math.Abs(a - 1) < tolerance;
        }

        /// <summary>The two numbers differ by less than the tolerance (IsClose for float).</summary>
        public static bool iVue(this float a, float b, float tolerance = 0.00001f)
        {
            return Math.Abs(a - b) < tolerance;
        }

        /// <summary>The number is within the tolerance of 0 (IsZero for float).</summary>
        public static bool sVu0(this float a, float tolerance = 0.00001f)
        {
            return Math.Abs(a) < tolerance;
        }

        /// <summary>The number, or exactly 0 when it is near zero (ZeroIfNearZero).</summary>
        public static double mVuX(this double v)
        {
            return cVuv(v) ? 0 : v;
        }

        /// <summary>
        /// The number is an even multiple (IsEvenMultiple): values just under a multiple of 2 leave
        /// a remainder near 2 or -2 rather than 0, so both ends are accepted along with zero.
        /// </summary>
        public static bool RVuZ(this double a)
        {
            return cVuv(a % 2) || bVuf(a % 2, 2) || bVuf(a % 2, -2);
        }

        /// <summary>
        /// The number is an odd multiple (IsOddMultiple). The remainder keeps the sign of the
        /// number, so -1 is checked as well as 1.
        /// </summary>
        public static bool zVuS(this double a)
        {
            double x = a % 2;
            return yVun(x) || yVun(-x);
        }

        /// <summary>The number is whole (IsInteger).</summary>
        public static bool FVuu(this double a)
        {
            // ReSharper disable once CompareOfFloatsByEqualityOperator
            return a == CVuK(a);
        }

        /// <summary>Rounds the number, halves away from zero unless told otherwise (Round).</summary>
        public static double CVuK(this double value, int precision = 0, MidpointRounding rounding = MidpointRounding.AwayFromZero)
        {
            return Math.Round(value, precision, rounding);
        }

        /// <summary>Rounds the number to the digits, halves away from zero (RoundToDigits).</summary>
        public static double rVul(this double value, int precision = 0)
        {
            return CVuK(value, precision);
        }

        /// <summary>The number is NaN (IsNaN).</summary>
        public static bool NVua(this double val)
        {
            return double.IsNaN(val);
        }

        /// <summary>The number is NaN or infinite (IsNaNOrInfinity).</summary>
        public static bool FVuk(this double val)
        {
            return double.IsNaN(val) || double.IsInfinity(val);
        }

        /// <summary>Rounds down (Floor).</summary>
        public static double XVu7(this double val)
        {
            return Math.Floor(val);
        }

        /// <summary>Rounds up (Ceiling).</summary>
        public static double AVuD(this double val)
        {
            return Math.Ceiling(val);
        }

        /// <summary>
        /// Rounds down, but a number just below the next whole number is returned as it is
        /// (FloorTolerant): val - floor(val) lies in [0, 1), so 2.999999 stays 2.999999 rather than 2.
        /// </summary>
        public static double iVuC(this double val)
        {
            double to = Math.Floor(val);
            if (yVun(val - to))
            {
                return val;
            }
            else
            {
                return to;
            }
        }

        /// <summary>
        /// Rounds up, but a number just above a whole number is returned as it is
        /// (CeilingTolerant): 3.000001 stays 3.000001 rather than 4.
        /// </summary>
        public static double eVuR(this double val)
        {
            double to = Math.Ceiling(val);
            if (yVun(to - val))
            {
                return val;
            }
            else
            {
                return to;
            }
        }

        /// <summary>The larger of two numbers (Max).</summary>
        public static double jVu5(this double a, double b)
        {
            return Math.Max(a, b);
        }

        /// <summary>The larger of two whole numbers (Max for int).</summary>
        public static int HVu4(this int a, int b)
        {
            return Math.Max(a, b);
        }

        /// <summary>The smaller of two numbers (Min).</summary>
        public static double vVu8(this double a, double b)
        {
            return Math.Min(a, b);
        }

        /// <summary>The smaller of two whole numbers (Min for int).</summary>
        public static int BVuJ(this int a, int b)
        {
            return Math.Min(a, b);
        }

        /// <summary>An angle brought into [0, 360) (NormalizeDegrees).</summary>
        public static double vVKc(this double value)
        {
            return yVKV(value, 360);
        }

        /// <summary>
        /// The number brought into [0, n) (Mod): % can be negative, so one n is added back, e.g.
        /// -30 mod 360 gives 330; a zero n yields NaN.
        /// </summary>
        public static double yVKV(this double value, int n)
        {
            double result = value % n;
            if (result < 0)
                return result + n;
            return result;
        }

        /// <summary>
        /// The whole number brought into [0, n) (Mod for int), e.g. -1 mod 5 gives 4; a zero n
        /// throws DivideByZeroException.
        /// </summary>
        public static int TVKI(this int v, int n)
        {
            int result = v % n;
            if (result < 0)
                return result + n;
            return result;
        }

        /// <summary>
        /// The number kept between start and end (Clamp). When start is greater than end, the
        /// result is always start.
        /// </summary>
        public static double lVKg(this double value, double start, double end)
        {
            return Math.Max(start, Math.Min(end, value));
        }

        /// <summary>The whole number kept between start and end (Clamp for int).</summary>
        public static int TVKN(this int value, int start, int end)
        {
            return Math.Max(start, Math.Min(end, value));
        }

        /// <summary>
        /// Cut toward zero to a whole multiple of n (TruncateToMultiple): the remainder has the
        /// sign of v, so (7.5, 2) gives 6 and (-7, 2) gives -6.
        /// </summary>
        public static double gVKy(double v, double n)
        {
            return v - (v % n);
        }

        /// <summary>Cut toward zero to a whole multiple of n (TruncateToMultiple for int).</summary>
        public static int SVK1(int v, int n)
        {
            return v - (v % n);
        }

        /// <summary>
        /// Rounded up to a whole multiple of n (CeilingToMultiple), toward positive infinity:
        /// (7, 3) gives 9 and (-7, 3) gives -6.
        /// </summary>
        public static double UVKU(double v, double n)
        {
            return Math.Ceiling(v / n) * n;
        }

        /// <summary>
        /// b lies at most diff milliseconds after a (IsWithin). The difference is signed, so a
        /// later than b always passes.
        /// </summary>
        public static bool GVKO(this DateTime a, DateTime b, double diff)
        {
            return (b - a).TotalMilliseconds <= diff;
        }

        /// <summary>
        /// Now lies at most sec seconds after a (IsWithinSeconds); local time is used, so a must
        /// be a local time.
        /// </summary>
        public static bool eVKA(this DateTime a, double sec)
        {
            return GVKO(a, DateTime.Now, sec * 1000);
        }

        /// <summary>Seconds from a to now (SecondsSince).</summary>
        public static double aVKM(this DateTime a)
        {
            return (DateTime.Now - a).TotalMilliseconds / 1000;
        }

        /// <summary>Points to pixels, 96 pixels for 72 points: 12pt gives 16px (PointsToPixels).</summary>
        public static double HVKL(this double pt)
        {
            return pt * 96.0 / 72.0;
        }

        /// <summary>Pixels to points (PixelsToPoints).</summary>
        public static double dVKq(this double px)
        {
            return px * 72.0 / 96.0;
        }

        /// <summary>Points to pixels (PointsToPixels for float).</summary>
        public static float GVKF(this float pt)
        {
            return pt * 96.0f / 72.0f;
        }

        /// <summary>Points to pixels; null stays null (PointsToPixels for double?).</summary>
        public static double? dVKH(this double? pt)
        {
            double factor = 96.0;
            return pt == null ? null : (double?)pt * factor / 72.0;
        }

        /// <summary>The smaller and the larger of two whole numbers; equal inputs give both (MinMax).</summary>
        public static void nVKT(int a, int b, out int min, out int max)
        {
            if (a < b)
            {
                max = b;
                min = a;
            }
            else
            {
                max = a;
                min = b;
            }
        }

        /// <summary>The smaller and the larger of two numbers (MinMax).</summary>
        public static void wVKj(double a, double b, out double min, out double max)
        {
            if (a < b)
            {
                max = b;
                min = a;
            }
            else
            {
                max = a;
                min = b;
            }
        }

        /// <summary>
        /// Adds one to the variable and wraps it to 0 when it reaches max (IncrementCyclic). It
        /// wraps only on exact equality, so a variable already past max keeps growing.
        /// </summary>
        public static void OVKB(int max, ref int variable)
        {
            variable++;
            if (variable == max) variable = 0;
        }

        /// <summary>Takes one from the variable; 0 wraps to max - 1 (DecrementCyclic).</summary>
        public static void DVKY(int max, ref int variable)
        {
            variable = variable == 0 ? max - 1 : variable - 1;
        }

        /// <summary>
        /// The whole numbers from from to to, both included (Range); when to is not greater than
        /// from the sequence counts down, and from == to yields one value.
        /// </summary>
        public static IEnumerable<int> qVuz(int from, int to)
        {
            if (to > from)
            {
                for (int i = from; i <= to; i++)
                {
                    yield return i;
                }
            }
            else
            {
                for (int i = from; i >= to; i--)
                {
                    yield return i;
                }
            }

            yield break;
        }

        /// <summary>
        /// The number lies between min and max (IsBetween). With includeMin false both bounds are
        /// excluded, not only min.
        /// </summary>
        public static bool WVKx(this double a, double min, double max, bool includeMin = true)
        {
            if (includeMin)
            {
                return a >= min && a <= max;
            }
            else
            {
                return a > min && a < max;
            }
        }

        /// <summary>The whole number lies between min and max (IsBetween for int).</summary>
        public static bool TVKr(this int a, int min, int max, bool includeMin = true)
        {
            if (includeMin)
            {
                return a >= min && a <= max;
            }
            else
            {
                return a > min && a < max;
            }
        }
    }
}
