using System;
using System.Collections.Generic;

namespace YUv
{
	/// <summary>
	/// Number helpers of build C: tolerant comparisons, rounding, clamping, angles and unit
	/// conversions. Build A holds the same class readably as Utilities.Numerics.NumericExtensions;
	/// the tolerance callers pass is 1E-05 almost everywhere.
	/// </summary>
	public static class eU2
	{
		/// <summary>ToRadians: degrees to radians.</summary>
		public static double yTBy(double degrees)
		{
			return degrees * 0.017453292519943295;
		}

		/// <summary>ToDegrees: radians to degrees.</summary>
		public static double yTBT(double radians)
		{
			return radians * 57.29577951308232;
		}

		/// <summary>Is90Degrees. The remainder keeps the sign, so -270 is not reported as 90.</summary>
		public static bool TTB0(double angle)
		{
			return MTBB(angle % 360.0, 90.0, 1E-05);
		}

		/// <summary>Is0Degrees: a remainder just under 360 also counts as zero.</summary>
		public static bool gTBv(double angle)
		{
			if (lTBJ(angle % 360.0, 1E-05))
			{
				return true;
			}
			return MTBB(angle % 360.0, 360.0, 1E-05);
		}

		/// <summary>Is180Degrees.</summary>
		public static bool BTBs(double angle)
		{
			return MTBB(angle % 360.0, 180.0, 1E-05);
		}

		/// <summary>Is270Degrees.</summary>
		public static bool mTBm(double angle)
		{
			return MTBB(angle % 360.0, 270.0, 1E-05);
		}

		/// <summary>IsNear: the two values differ by less than the tolerance.</summary>
		public static bool MTBB(double value, double other, double tolerance = 1E-05)
		{
			return Math.Abs(value - other) < tolerance;
		}

		/// <summary>IsZero within the tolerance.</summary>
		public static bool lTBJ(double value, double tolerance = 1E-05)
		{
			return Math.Abs(value) < tolerance;
		}

		/// <summary>IsOne within the tolerance.</summary>
		public static bool xTBu(double value, double tolerance = 1E-05)
		{
			return Math.Abs(value - 1.0) < tolerance;
		}

		/// <summary>IsNear for floats.</summary>
		public static bool wTBq(float value, float other, float tolerance = 1E-05f)
		{
			return Math.Abs(value - other) < tolerance;
		}

		/// <summary>IsZero for floats.</summary>
		public static bool jTB4(float value, float tolerance = 1E-05f)
		{
			return Math.Abs(value) < tolerance;
		}

		/// <summary>SnapToZero: values within 1E-05 of zero become exactly 0.</summary>
		public static double STBR(double value)
		{
			if (lTBJ(value, 1E-05))
			{
				return 0.0;
			}
			return value;
		}

		/// <summary>IsEven, with a tolerance; negative values count as well.</summary>
		public static bool OTBx(double value)
		{
			if (lTBJ(value % 2.0, 1E-05))
			{
				return true;
			}
			if (MTBB(value % 2.0, 2.0, 1E-05))
			{
				return true;
			}
			return MTBB(value % 2.0, -2.0, 1E-05);
		}

		/// <summary>IsOdd: remainder 1 or -1 within the tolerance.</summary>
		public static bool BTBa(double value)
		{
			double remainder = value % 2.0;
			if (xTBu(remainder, 1E-05))
			{
				return true;
			}
			return xTBu(0.0 - remainder, 1E-05);
		}

		/// <summary>Round with the given digits and midpoint mode.</summary>
		public static double sTBg(double value, int digits = 0, MidpointRounding mode = MidpointRounding.AwayFromZero)
		{
			return Math.Round(value, digits, mode);
		}

		/// <summary>IsNaN.</summary>
		public static bool YTBk(double value)
		{
			return double.IsNaN(value);
		}

		/// <summary>IsNaNOrInfinity: the value can't be used as a coordinate.</summary>
		public static bool vTB3(double value)
		{
			if (double.IsNaN(value))
			{
				return true;
			}
			return double.IsInfinity(value);
		}

		public static double ETB1(double value)
		{
			return Math.Floor(value);
		}

		public static double DTBK(double value)
		{
			return Math.Ceiling(value);
		}

		/// <summary>Snaps the value to the nearest multiple of step; a step of 0 or NaN leaves it.</summary>
		public static double HTBf(double value, double step)
		{
			if (lTBJ(step, 1E-05) || double.IsNaN(step))
			{
				return value;
			}
			return Math.Round(value / step, MidpointRounding.AwayFromZero) * step;
		}

		public static int zTBI(int value)
		{
			return Math.Abs(value);
		}

		/// <summary>Max of two doubles.</summary>
		public static double STBC(double value, double other)
		{
			return Math.Max(value, other);
		}

		/// <summary>Lower bound: the value, or min where the value is below it.</summary>
		public static double VTBP(double value, double min)
		{
			return Math.Max(value, min);
		}

		public static int wTBZ(int value, int other)
		{
			return Math.Max(value, other);
		}

		/// <summary>Min of two doubles.</summary>
		public static double CTBl(double value, double other)
		{
			return Math.Min(value, other);
		}

		public static int WTBb(int value, int other)
		{
			return Math.Min(value, other);
		}

		/// <summary>The largest of the values (NaN where none is given).</summary>
		public static double lTBD(params double[] values)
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
		public static double aTB7(params double[] values)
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
		/// below from.
		/// </summary>
		public static IEnumerable<int> dTBo(int from, int to)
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
		public static bool zTB8(double value, double min, double max, bool inclusive = true)
		{
			if (inclusive)
			{
				return value >= min && value <= max;
			}
			return value > min && value < max;
		}

		/// <summary>IsBetween for ints.</summary>
		public static bool vTBd(int value, int min, int max, bool inclusive = true)
		{
			if (inclusive)
			{
				return value >= min && value <= max;
			}
			return value > min && value < max;
		}

		/// <summary>Clamp for doubles; where min is above max, min wins.</summary>
		public static double fTB9(double value, double min, double max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		/// <summary>Clamp for ints.</summary>
		public static int HTBH(int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		/// <summary>NormalizeAngle: degrees into [0, 360).</summary>
		public static double jTBF(double angle)
		{
			double remainder = angle % 360;
			if (remainder < 0.0)
			{
				return remainder + 360;
			}
			return remainder;
		}

		/// <summary>PositiveModulo for ints: the remainder in [0, divisor).</summary>
		public static int nTB2(int value, int divisor)
		{
			int remainder = value % divisor;
			if (remainder >= 0)
			{
				return remainder;
			}
			return remainder + divisor;
		}

		/// <summary>RoundDownToMultiple for ints: truncates toward zero to a multiple of step.</summary>
		public static int YTB5(int value, int step)
		{
			return value - value % step;
		}

		/// <summary>IsWithinMilliseconds: end comes at most that many milliseconds after start.</summary>
		public static bool XTBc(DateTime start, DateTime end, double milliseconds)
		{
			TimeSpan elapsed = end - start;
			return elapsed.TotalMilliseconds <= milliseconds;
		}

		/// <summary>PointsToPixels at 96 pixels against 72 points an inch: 9.75 points give 13.</summary>
		public static double kTBn(double points)
		{
			return points * 96.0 / 72.0;
		}

		/// <summary>PointsToPixels for floats.</summary>
		public static float TTBY(float points)
		{
			return points * 96f / 72f;
		}

		/// <summary>Order: min and max of two doubles.</summary>
		public static void eTBA(double first, double second, out double min, out double max)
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

		/// <summary>Order for ints.</summary>
		public static void yTBX(int first, int second, out int min, out int max)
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
		public static double CTBj(DateTime date, bool utc = false)
		{
			DateTime now = utc ? DateTime.UtcNow : DateTime.Now;
			return (date - now).TotalDays;
		}

		/// <summary>IncrementWrap: the next index, back to 0 at count.</summary>
		public static void OTBz(int count, ref int index)
		{
			index++;
			if (index == count)
			{
				index = 0;
			}
		}

		/// <summary>DecrementWrap: the previous index, 0 wraps to count - 1.</summary>
		public static void fTJw(int count, ref int index)
		{
			index = index == 0 ? count - 1 : index - 1;
		}
	}
}
