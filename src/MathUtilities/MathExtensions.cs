/*
 * Extension and static helpers over double, float, int and DateTime cover angle conversion and
 * tests for multiples of 90 degrees, tolerance-based float comparison, rounding, non-negative
 * modulo, clamping, point/pixel conversion, clock-based time spans and cyclic counters. Most angle
 * tests first reduce the input with C#'s %, which keeps the dividend's sign, and then compare with
 * IsClose or IsZero at a default absolute tolerance of 0.00001, so small floating-point drift
 * still matches. The methods share no state. Where one calls another, the chain is short, as in
 * IsWithinSeconds calling IsWithin and RoundToDigits calling Round.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace MathUtilities {

    /// <summary>
    /// 建议直接使用using MathUtilities，省去MathExtensions.函数名。
    /// </summary>
    public static class MathExtensions {

        #region 三角函数

        /// <summary>
        /// 角度-&gt;弧度。
        /// </summary>
        public static double ToRadians(this double a) {
            // Multiplying before dividing keeps the form a·π/180, so 90 becomes π/2, about 1.5708.
            return a * Math.PI / 180d;
        }

        /// <summary>
        /// 弧度-&gt;角度。
        /// </summary>
        public static double ToDegrees(this double a) {
            return a * 180d / Math.PI;
        }

        /// <summary>
        /// 角度是否为90。
        /// </summary>
        public static bool Is90Degrees(this double a) {
            // % keeps the sign of a, so 450 reduces to 90 and passes, while -270 stays -270 and
            // fails.
            return (a % 360).IsClose(90);
        }

        /// <summary>
        /// 角度是否为360。
        /// </summary>
        public static bool Is360Degrees(this double a) {
            // Both checks are needed because a value just under a multiple of 360, such as
            // 719.999999, leaves a remainder near 360 rather than near 0.
            return (a % 360).IsZero() || (a % 360).IsClose(360);
        }

        /// <summary>
        /// 角度是否为180。
        /// </summary>
        public static bool Is180Degrees(this double a) {
            return (a % 360).IsClose(180);
        }

        /// <summary>
        /// 角度是否为270。
        /// </summary>
        public static bool Is270Degrees(this double a) {
            return (a % 360).IsClose(270);
        }

        /// <summary>
        /// 开方。
        /// </summary>
        public static double Root(this double a, double p) {
            // Takes the p-th root as a raised to 1/p, e.g. 27.Root(3) is 3 up to rounding;
            // Math.Pow gives NaN for a negative base with a fractional exponent.
            return Math.Pow(a, 1 / p);
        }

        /// <summary>
        /// 比较两个浮点数是否非常相近。
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="tolerance"></param>
        public static bool IsClose(this double a, double b, double tolerance = 0.00001) {
            // The comparison is strict, so a difference exactly equal to tolerance counts as not
            // close; the tolerance is absolute, not scaled to the size of a and b.
            return Math.Abs(a - b) < tolerance;
        }

        /// <summary>
        /// 浮点数是否非常接近0。
        /// </summary>
        /// <param name="a"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool IsZero(this double a, double tolerance = 0.00001) {
            return Math.Abs(a) < tolerance;
        }

        /// <summary>
        /// 浮点数是否非常接近1。
        /// </summary>
        /// <param name="a"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool IsOne(this double a, double tolerance = 0.00001) {
            return Math.Abs(a - 1) < tolerance;
        }

        /// <summary>
        /// 比较两个浮点数是否非常相近。
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="tolerance"></param>
        public static bool IsClose(this float a, float b, float tolerance = 0.00001f) {
            // Same rule as the double overload, evaluated in float arithmetic.
            return Math.Abs(a - b) < tolerance;
        }

        /// <summary>
        /// 浮点数是否非常接近0。
        /// </summary>
        /// <param name="a"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool IsZero(this float a, float tolerance = 0.00001f) {
            return Math.Abs(a) < tolerance;
        }

        /// <summary>
        /// 浮点数是否非常接近1。
        /// </summary>
        /// <param name="a"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool IsOne(this float a, float tolerance = 0.00001f) {
            // The 1d literal promotes a to double for the subtraction, and the float tolerance is
            // widened for the comparison.
            return Math.Abs(a - 1d) < tolerance;
        }

        /// <summary>
        /// 不为0则返回自身，否则返回0。
        /// </summary>
        public static double ZeroIfNearZero(this double v) {
            // Values within 0.00001 of zero, such as -3e-7, are snapped to exactly 0, and anything
            // farther away is returned as is.
            return v.IsZero() ? 0 : v;
        }

        /// <summary>
        /// 角度是否为偶数倍PI/2。
        /// </summary>
        public static bool IsEvenMultiple(this double Angle) {
            // Angle counts units of π/2, so an even multiple is a whole multiple of π; because %
            // keeps the sign, the remainder can sit near 0, 2 or -2, e.g. 3.9999999 % 2 is
            // 1.9999999, close to 2, so it counts as even.
            return (Angle % 2).IsZero() || (Angle % 2).IsClose(2) || (Angle % 2).IsClose(-2);
        }

        /// <summary>
        /// 角度是否为奇数倍PI/2。
        /// </summary>
        public static bool IsOddMultiple(this double Angle) {
            double x = Angle % 2;
            // The remainder lies in (-2, 2), so odd multiples show up near 1 or near -1; -3 % 2 is
            // -1 and passes through the negated check.
            return x.IsOne() || (-x).IsOne();
        }

        #endregion 三角函数

        #region 小数运算

        /// <summary>
        /// 是否为整数。
        /// </summary>
        public static bool IsInteger(this double a) {
            // ReSharper disable once CompareOfFloatsByEqualityOperator
            return a == a.Round();
        }

        /// <summary>
        /// 四舍五入。
        /// </summary>
        public static double Round(this double value, int precision = 0, MidpointRounding rounding = MidpointRounding.AwayFromZero) {
            // The AwayFromZero default makes 2.5 round to 3 and -2.5 to -3, where Math.Round's own
            // default would give 2 and -2.
            return Math.Round(value, precision, rounding);
        }

        /// <summary>
        /// 四舍五入。
        /// </summary>
        public static double RoundToDigits(this double value, int precision = 0) {
            return value.Round(precision);
        }

        /// <summary>
        /// 是否为非数。
        /// </summary>
        public static bool IsNaN(this double val) {
            return double.IsNaN(val);
        }

        /// <summary>
        /// 是否为非数或者无限。
        /// </summary>
        public static bool IsNaNOrInfinity(this double val) {
            return double.IsNaN(val) || double.IsInfinity(val);
        }

        /// <summary>
        /// 向下取整。
        /// </summary>
        public static double Floor(this double val) {
            return Math.Floor(val);
        }

        /// <summary>
        /// 向上取整。
        /// </summary>
        public static double Ceiling(this double val) {
            return Math.Ceiling(val);
        }

        /// <summary>
        /// 向下取整，接近整数时直接返回。
        /// </summary>
        public static double FloorTolerant(this double val) {
            double to = Math.Floor(val);
            // val minus its floor lies in [0, 1); a gap within 0.00001 of 1 means val sits just
            // below the next integer, e.g. 2.999999 gives 0.999999, and val is then returned
            // unchanged instead of dropping to 2.
            if ((val - to).IsOne()) {
                return val;
            } else {
                return to;
            }
        }

        /// <summary>
        /// 向上取整，接近整数时直接返回。
        /// </summary>
        public static double CeilingTolerant(this double val) {
            double to = Math.Ceiling(val);
            // Mirrors FloorTolerant: for 3.000001 the ceiling is 4 and the gap is about 0.999999,
            // so 3.000001 is returned rather than 4.
            if ((to - val).IsOne()) {
                return val;
            } else {
                return to;
            }
        }

        /// <summary>
        /// 对浮点数求绝对值。
        /// </summary>
        public static double Abs(this double val) {
            return Math.Abs(val);
        }

        /// <summary>
        /// 对整数求绝对值。
        /// </summary>
        public static int Abs(this int val) {
            return Math.Abs(val);
        }

        /// <summary>
        /// 浮点数求较大值。
        /// </summary>
        public static double Max(this double a, double b) {
            return Math.Max(a, b);
        }

        /// <summary>
        /// 整数求较大值。
        /// </summary>
        public static int Max(this int a, int b) {
            return Math.Max(a, b);
        }

        /// <summary>
        /// 浮点数求较小值。
        /// </summary>
        public static double Min(this double a, double b) {
            return Math.Min(a, b);
        }

        /// <summary>
        /// 整数求较小值。
        /// </summary>
        public static int Min(this int a, int b) {
            return Math.Min(a, b);
        }

        /// <summary>
        /// 多个浮点数求最大值。
        /// </summary>
        public static double MaxOf(params double[] args) {
            return FHt.jHD.k21I(args);
        }

        /// <summary>
        /// 多个浮点数求最小值。
        /// </summary>
        public static double MinOf(params double[] args) {
            return FHt.jHD.g212(args);
        }

        /// <summary>
        /// 对一个数求模，使其范围在[0,360)之间。
        /// </summary>
        public static double NormalizeDegrees(this double value) {
            // Through Mod with n = 360, -30 maps to 330 and 725 to 5.
            return value.Mod(360);
        }

        /// <summary>
        /// 对一个数求模，使其范围在[0,n)之间。
        /// </summary>
        public static double Mod(this double value, int n) {
            double result = value % n;
            // C#'s % takes the sign of value, so a negative remainder is shifted up by n; -30 %
            // 360 is -30 and becomes 330. The [0, n) range holds for positive n.
            if (result < 0)
                return result + n;
            return result;
        }

        /// <summary>
        /// 对一个数求模，使其范围在[0,n)之间。
        /// </summary>
        public static int Mod(this int v, int n) {
            int result = v % n;
            // Same shift as the double overload: -1 mod 5 is -1 + 5 = 4.
            if (result < 0)
                return result + n;
            return result;
        }

        /// <summary>
        /// 小于start时返回start，大于end时返回end，否则返回value。
        /// </summary>
        public static double Clamp(this double value, double start, double end) {
            // Min applies end first and Max applies start last, so if start exceeds end the result
            // is start.
            return Math.Max(start, Math.Min(end, value));
        }

        /// <summary>
        /// 小于start时返回start，大于end时返回end，否则返回value。
        /// </summary>
        public static int Clamp(this int value, int start, int end) {
            return Math.Max(start, Math.Min(end, value));
        }

        /// <summary>
        /// 向零截取到n的整数倍。
        /// </summary>
        public static double TruncateToMultiple(double v, double n) {
            // v % n keeps the sign of v, so subtracting it moves toward zero: 7 with n = 3 gives
            // 6, and -7 gives -7 - (-1) = -6.
            return v - (v % n);
        }

        /// <summary>
        /// 向零截取到n的整数倍。
        /// </summary>
        public static int TruncateToMultiple(int v, int n) {
            return v - (v % n);
        }

        /// <summary>
        /// 向上取到n的整数倍。
        /// </summary>
        public static double CeilingToMultiple(double v, double n) {
            // Rounds v / n up and scales back, e.g. 7 with n = 3 gives ceil(2.33) × 3 = 9; for
            // negative v this moves toward zero, so -7 gives -6.
            return Math.Ceiling(v / n) * n;
        }

        /// <summary>
        /// 判断两个时间差是否小于至多为参数（单位：毫秒）的值。
        /// </summary>
        public static bool IsWithin(this DateTime a, DateTime b, double diff) {
            // Only b minus a is tested, so whenever b is earlier than a the span is negative and
            // the result is true for any non-negative diff.
            return (b - a).TotalMilliseconds <= diff;
        }

        /// <summary>
        /// 判断当前时刻与此时间的差是否小于至多为参数（单位：秒）的值。
        /// </summary>
        public static bool IsWithinSeconds(this DateTime a, double sec) {
            // a is measured against the local clock, with seconds turned into milliseconds for
            // IsWithin; DateTime subtraction ignores Kind, so a should be a local time.
            return a.IsWithin(DateTime.Now, sec * 1000);
        }

        /// <summary>
        /// 计算当前时刻与此时间的差（单位：秒）。
        /// </summary>
        public static double SecondsSince(this DateTime a) {
            // Positive when a lies in the past; dividing TotalMilliseconds by 1000 gives seconds.
            return (DateTime.Now - a).TotalMilliseconds / 1000;
        }

        /// <summary>
        /// 将Point转换为像素。
        /// </summary>
        public static double PointsToPixels(this double pt) {
            // Uses 96 pixels per inch against 72 points per inch, so 12 pt becomes 16 px.
            return pt * 96.0 / 72.0;
        }

        /// <summary>
        /// 将像素转换为Point。
        /// </summary>
        public static double PixelsToPoints(this double px) {
            return px * 72.0 / 96.0;
        }

        /// <summary>
        /// 将Point转换为像素。
        /// </summary>
        public static float PointsToPixels(this float pt) {
            return pt * 96.0f / 72.0f;
        }

        /// <summary>
        /// 将像素转换为Point。
        /// </summary>
        public static float PixelsToPoints(this float px) {
            return px * 72.0f / 96.0f;
        }

        /// <summary>
        /// 将Point转换为像素。
        /// </summary>
        public static double? PointsToPixels(this double? pt) {
            double factor = 96.0;
            // The cast lifts the arithmetic to double?, so both branches share one type; 12 gives
            // 16, and null stays null.
            return pt == null ? null : (double?)pt * factor / 72.0;
        }

        /// <summary>
        /// 将像素转换为Point。
        /// </summary>
        public static double? PixelsToPoints(this double? px) {
            double factor = 72.0;
            return px == null ? null : (double?)px * factor / 96.0;
        }

        #endregion 小数运算

        #region utility

        /// <summary>
        /// When a equals b, the else branch gives both outputs the same value.
        /// </summary>
        public static void MinMax(int a, int b, out int min, out int max) {
            if (a < b) {
                max = b;
                min = a;
            } else {
                max = a;
                min = b;
            }
        }

        public static void MinMax(double a, double b, out double min, out double max) {
            if (a < b) {
                max = b;
                min = a;
            } else {
                max = a;
                min = b;
            }
        }

        public static double DaysUntil(this DateTime date, bool Utc = false) {
            // Positive for a future date and negative once it has passed; Utc picks which clock is
            // subtracted and should match how date was produced.
            return (date - (Utc ? DateTime.UtcNow : DateTime.Now)).TotalDays;
        }

        public static double DaysSince(this DateTime date, bool Utc = false) {
            // Positive for a past date, the reverse sign of DaysUntil.
            DateTime Now = Utc ? DateTime.UtcNow : DateTime.Now;
            return (Now - date).TotalDays;
        }

        /// <summary>
        /// 循环变量+1，到达最大值时归零。
        /// </summary>
        public static void IncrementCyclic(this int max, ref int variable) {
            // Wraps only on exact equality with max, so variable is expected in [0, max); with max
            // 4, 3 becomes 0.
            variable++;
            if (variable == max) variable = 0;
        }

        /// <summary>
        /// 循环变量-1，为0时设为max-1。
        /// </summary>
        /// <param name="max"></param>
        /// <param name="variable"></param>
        public static void DecrementCyclic(this int max, ref int variable) {
            // With max 4, 0 becomes 3 and 2 becomes 1, so together with IncrementCyclic an index
            // stays inside [0, max).
            variable = variable == 0 ? max - 1 : variable - 1;
        }

        public static IEnumerable<int> Range(int from, int to) {
            // Both ends are inclusive in either direction: Range(1, 3) yields 1, 2, 3 and Range(3,
            // 1) yields 3, 2, 1; when from equals to, the descending loop yields from once.
            if (to > from) {
                for (int i = from; i <= to; i++) {
                    yield return i;
                }
            } else {
                for (int i = from; i >= to; i--) {
                    yield return i;
                }
            }

            yield break;
        }

        public static bool IsBetween(this double a, double min, double max, bool includeMin = true) {
            // includeMin switches both bounds together: false excludes max as well as min, so
            // 5.IsBetween(0, 5, false) is false.
            if (includeMin) {
                return a >= min && a <= max;
            } else {
                return a > min && a < max;
            }
        }

        public static bool IsBetween(this int a, int min, int max, bool includeMin = true) {
            if (includeMin) {
                return a >= min && a <= max;
            } else {
                return a > min && a < max;
            }
        }

        #endregion utility
    }
}
