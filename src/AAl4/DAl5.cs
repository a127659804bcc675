/*
 * Pairs a color with an offset that is rounded to two decimals whenever it is set, including in
 * the constructor. Two instances count as equal when their colors are equal and their offsets
 * differ by at most 0.01. Plain copies and copies with a new alpha are built through the
 * constructor, so the rounding is applied to them again.
 */
using System;
using KABK;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace AAl4
{
	public class DAl5
	{
		public DAl5(double offset, fABu color)
		{
			this.Color = color;
			this.cAlp(offset);
		}

		public double yAl2()
		{
			return this.offset;
		}

		public void cAlp(double value)
		{
			// Midpoints round away from zero, so 0.125 becomes 0.13 and -0.125 becomes -0.13.
			this.offset = NumericExtensions.Round(value, 2, MidpointRounding.AwayFromZero);
		}

		public fABu Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}

		public static bool op_Equality(object left, object right)
		{
			if (left == null)
			{
				return right == null;
			}
			// A null right side reaches tAl8, which returns false for null, so a non-null left
			// never equals null.
			return ((DAl5)left).tAl8((DAl5)right);
		}

		public static bool op_Inequality(object left, object right)
		{
			return !DAl5.op_Equality(left, right);
		}

		public override bool Equals(object obj)
		{
			return this.tAl8(obj as DAl5);
		}

		public bool tAl8(DAl5 other)
		{
			return DAl5.op_Inequality(other, null) && this.Color == other.Color && NumericExtensions.IsNear(this.yAl2(), other.yAl2(), 0.01);
		}

		public override int GetHashCode()
		{
			return this.yAl2().GetHashCode() * 397 ^ this.Color.GetHashCode();
		}

		public DAl5 QAlJ()
		{
			return new DAl5(this.yAl2(), this.Color);
		}

		public DAl5 WithAlpha(byte alpha = 255)
		{
			return new DAl5(this.yAl2(), this.Color.WithAlpha(alpha));
		}

		public override string ToString()
		{
			return base.GetType().Name + ": Color: " + this.Color.ToString() + ", Offset: " + this.yAl2().ToString();
		}

		private double offset;

		private fABu color;

		public dAPE[] zAac;
	}
}
