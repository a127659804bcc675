/*
 * Extension and static helpers for doubles, floats, ints and DateTimes: angle conversion and
 * quadrant tests, tolerance comparisons, rounding and modulo arithmetic, range checks,
 * elapsed-time measures, point/pixel scaling and wrapping indexes. Most double comparisons go
 * through IsNear, IsZero and IsOne with a default tolerance of 1e-05, and the angle, parity and
 * tolerant floor/ceiling tests build on them. The methods keep no state, so they can be called in
 * any order.
 */
using System;
using System.Collections.Generic;

namespace Utilities.Numerics
{
	public static class NumericExtensions
	{
		public static double ToRadians(this double degrees)
		{
			// Multiplies by pi/180, so 180 becomes pi.
			return degrees * 0.017453292519943295;
		}

		public static double ToDegrees(this double radians)
		{
			return radians * 57.29577951308232;
		}

		public static bool Is90Degrees(this double angle)
		{
			// The remainder keeps the sign of the input, so 450 matches 90 but -270 leaves -270
			// and does not.
			return IsNear(angle % 360d, 90d, 1e-05);
		}

		public static bool Is0Degrees(this double angle)
		{
			if (IsZero(angle % 360d, 1e-05))
			{
				return true;
			}
			// Catches angles just under a full turn, such as 359.999999, whose remainder is near
			// 360 rather than 0.
			return IsNear(angle % 360d, 360d, 1e-05);
		}

		public static bool Is180Degrees(this double angle)
		{
			return IsNear(angle % 360d, 180d, 1e-05);
		}

		public static bool Is270Degrees(this double angle)
		{
			return IsNear(angle % 360d, 270d, 1e-05);
		}

		public static double Root(this double value, double degree)
		{
			return Math.Pow(value, 1d / degree);
		}

		public static bool IsNear(this double value, double other, double tolerance = 1e-05)
		{
			// The comparison is strict, so a difference exactly equal to the tolerance does not
			// count as near.
			return Math.Abs(value - other) < tolerance;
		}

		public static bool IsZero(this double value, double tolerance = 1e-05)
		{
			return Math.Abs(value) < tolerance;
		}

		public static bool IsOne(this double value, double tolerance = 1e-05)
		{
			return Math.Abs(value - 1d) < tolerance;
		}

		public static bool IsNear(this float value, float other, float tolerance = 1e-05f)
		{
			return Math.Abs(value - other) < tolerance;
		}

		public static bool IsZero(this float value, float tolerance = 1e-05f)
		{
			return Math.Abs(value) < tolerance;
		}

		public static bool IsOne(this float value, float tolerance = 1e-05f)
		{
			return Math.Abs(value - 1d) < tolerance;
		}

		public static double SnapToZero(this double value)
		{
			if (IsZero(value, 1e-05))
			{
				return 0d;
			}
			return value;
		}

		public static bool IsEven(this double value)
		{
			if (IsZero(value % 2d, 1e-05))
			{
				return true;
			}
			// A value just below an even number, such as 3.9999999, leaves a remainder near 2, and
			// the -2 test covers the negative case, such as -3.9999999.
			if (IsNear(value % 2d, 2d, 1e-05))
			{
				return true;
			}
			return IsNear(value % 2d, -2d, 1e-05);
		}

		public static bool IsOdd(this double value)
		{
			// For -7 the remainder is -1, so the second test negates it before checking against 1.
			double remainder = value % 2d;
			if (IsOne(remainder, 1e-05))
			{
				return true;
			}
			return IsOne(-remainder, 1e-05);
		}

		public static bool IsWhole(this double value)
		{
			// Exact comparison with no tolerance: 2.0000001 is not whole even though IsNear would
			// accept it.
			return value == Round(value, 0, MidpointRounding.AwayFromZero);
		}

		public static double Round(this double value, int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
		{
			return Math.Round(value, digits, mode);
		}

		public static double RoundToDigits(this double value, int digits = 0)
		{
			return Round(value, digits, MidpointRounding.AwayFromZero);
		}

		public static bool IsNaN(this double value)
		{
			return double.IsNaN(value);
		}

		public static bool IsNaNOrInfinity(this double value)
		{
			if (double.IsNaN(value))
			{
				return true;
			}
			return double.IsInfinity(value);
		}

		public static double Floor(this double value)
		{
			return Math.Floor(value);
		}

		public static double Ceiling(this double value)
		{
			return Math.Ceiling(value);
		}

		/// <summary>
		/// When the value sits just below an integer, such as 2.999999, the gap to its floor
		/// (0.999999) is within tolerance of 1 and the value itself is returned instead of 2;
		/// otherwise the plain floor is returned.
		/// </summary>
		public static double TolerantFloor(this double value)
		{
			double floor = Math.Floor(value);
			if (IsOne(value - floor, 1e-05))
			{
				return value;
			}
			return floor;
		}

		/// <summary>
		/// Mirror of TolerantFloor: 3.000001 has ceiling 4 and a gap of 0.999999, so 3.000001 is
		/// returned rather than 4.
		/// </summary>
		public static double TolerantCeiling(this double value)
		{
			double ceiling = Math.Ceiling(value);
			if (IsOne(ceiling - value, 1e-05))
			{
				return value;
			}
			return ceiling;
		}

		public static double Abs(this double value)
		{
			return Math.Abs(value);
		}

		public static int Abs(this int value)
		{
			return Math.Abs(value);
		}

		public static double Max(this double value, double other)
		{
			return Math.Max(value, other);
		}

		public static int Max(this int value, int other)
		{
			return Math.Max(value, other);
		}

		public static double Min(this double value, double other)
		{
			return Math.Min(value, other);
		}

		public static int Min(this int value, int other)
		{
			return Math.Min(value, other);
		}

		public static double Compute(params double[] values)
		{
			return eVaz.mVap.rVCP(values);
		}

		public static double ComputeAlternate(params double[] values)
		{
			return eVaz.mVap.gVCS(values);
		}

		/// <summary>
		/// Yields an inclusive run that counts down when to is not above from, so Range(3, 1) gives
		/// 3, 2, 1 and Range(2, 2) gives only 2; otherwise it counts up.
		/// </summary>
		public static IEnumerable<int> Range(int from, int to)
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

		/// <summary>
		/// Inclusive mode accepts both bounds and exclusive mode rejects both; NaN fails in either
		/// mode because every comparison with it is false.
		/// </summary>
		public static bool IsBetween(this double value, double min, double max, bool inclusive = true)
		{
			if (inclusive)
			{
				if (!(value >= min))
				{
					return false;
				}
				return value <= max;
			}
			if (value > min)
			{
				return value < max;
			}
			return false;
		}

		public static bool IsBetween(this int value, int min, int max, bool inclusive = true)
		{
			if (inclusive)
			{
				if (value >= min)
				{
					return value <= max;
				}
				return false;
			}
			if (value <= min)
			{
				return false;
			}
			return value < max;
		}

		public static double Clamp(this double value, double min, double max)
		{
			// If min exceeds max, min wins: Clamp(3, 5, 1) returns 5.
			return Math.Max(min, Math.Min(max, value));
		}

		public static int Clamp(this int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static double NormalizeAngle(this double angle)
		{
			return PositiveModulo(angle, 360);
		}

		/// <summary>
		/// Shifts a negative remainder up by the divisor, so -30 with 360 becomes 330; for a
		/// positive divisor the result lies in [0, divisor).
		/// </summary>
		public static double PositiveModulo(this double value, int divisor)
		{
			double remainder = value % divisor;
			if (remainder < 0d)
			{
				return remainder + divisor;
			}
			return remainder;
		}

		public static int PositiveModulo(this int value, int divisor)
		{
			int remainder = value % divisor;
			if (remainder >= 0)
			{
				return remainder;
			}
			return remainder + divisor;
		}

		/// <summary>
		/// Subtracting the remainder truncates toward zero: 17 with step 5 gives 15, while -17
		/// gives -15.
		/// </summary>
		public static double RoundDownToMultiple(double value, double step)
		{
			return value - value % step;
		}

		public static int RoundDownToMultiple(int value, int step)
		{
			return value - value % step;
		}

		/// <summary>
		/// 17 with step 5 gives ceiling(3.4) * 5 = 20; an exact multiple comes back unchanged.
		/// </summary>
		public static double RoundUpToMultiple(double value, double step)
		{
			return Math.Ceiling(value / step) * step;
		}

		/// <summary>
		/// Also true when end precedes start, since a negative elapsed time is below any
		/// nonnegative limit.
		/// </summary>
		public static bool IsWithinMilliseconds(this DateTime start, DateTime end, double milliseconds)
		{
			TimeSpan elapsed = end - start;
			return elapsed.TotalMilliseconds <= milliseconds;
		}

		public static bool IsWithinSecondsOfNow(this DateTime start, double seconds)
		{
			// Measured against local time from DateTime.Now.
			return IsWithinMilliseconds(start, DateTime.Now, seconds * 1000d);
		}

		public static double SecondsSince(this DateTime start)
		{
			TimeSpan elapsed = DateTime.Now - start;
			return elapsed.TotalMilliseconds / 1000d;
		}

		public static double PointsToPixels(this double points)
		{
			// Scales by 96 pixels per 72 points, so 12 points become 16 pixels.
			return points * 96d / 72d;
		}

		public static double PixelsToPoints(this double pixels)
		{
			return pixels * 72d / 96d;
		}

		public static float PointsToPixels(this float points)
		{
			return points * 96f / 72f;
		}

		public static float PixelsToPoints(this float pixels)
		{
			return pixels * 72f / 96f;
		}

		public static double? PointsToPixels(this double? points)
		{
			// A null input passes through as null.
			if (!points.HasValue)
			{
				return null;
			}
			return points.GetValueOrDefault() * 96d / 72d;
		}

		public static double? PixelsToPoints(this double? pixels)
		{
			if (!pixels.HasValue)
			{
				return null;
			}
			return pixels.GetValueOrDefault() * 72d / 96d;
		}

		public static void Order(int first, int second, out int min, out int max)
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

		public static void Order(double first, double second, out double min, out double max)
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

		/// <summary>
		/// Positive while the date is still ahead of now and negative once it has passed.
		/// </summary>
		public static double DaysUntil(this DateTime date, bool utc = false)
		{
			DateTime now = utc ? DateTime.UtcNow : DateTime.Now;
			TimeSpan span = date - now;
			return span.TotalDays;
		}

		public static double DaysSince(this DateTime date, bool utc = false)
		{
			DateTime now = utc ? DateTime.UtcNow : DateTime.Now;
			TimeSpan span = now - date;
			return span.TotalDays;
		}

		public static void IncrementWrap(int count, ref int index)
		{
			// Wraps only on exact equality with count: with count 3, index 2 moves to 0, while an
			// index already past count keeps growing.
			index = index + 1;
			if (index == count)
			{
				index = 0;
			}
		}

		public static void DecrementWrap(int count, ref int index)
		{
			// Index 0 wraps to the last slot, count - 1.
			index = index == 0 ? count - 1 : index - 1;
		}
	}
}
