/*
 * Represents a 2D affine transform as a 2×2 linear part (M11, M12, M21, M22) plus a translation
 * (OffsetX, OffsetY). Identity, Rotation and Translation build common transforms, and Multiply and
 * the * operator compose them. Invert uses Determinant and IsSingular, and returns the all-NaN
 * Invalid value when the matrix cannot be inverted; HasInvalidComponent can then detect that
 * value. Comparisons use a 1E-05 tolerance instead of exact equality.
 */
using System;
namespace Geometry
{
	public struct Matrix2D
	{
		private double m11;

		private double m12;

		private double m21;

		private double m22;

		private double offsetX;

		private double offsetY;

		/// <summary>
		/// The static constructor sets this once, with every component NaN. Invert returns it for
		/// singular input.
		/// </summary>
		public static readonly Matrix2D Invalid;

		public double M11
		{
			readonly get { return m11; }
			set { m11 = value; }
		}

		public double M12
		{
			readonly get { return m12; }
			set { m12 = value; }
		}

		public double M21
		{
			readonly get { return m21; }
			set { m21 = value; }
		}

		public double M22
		{
			readonly get { return m22; }
			set { m22 = value; }
		}

		public double OffsetX
		{
			readonly get { return offsetX; }
			set { offsetX = value; }
		}

		public double OffsetY
		{
			readonly get { return offsetY; }
			set { offsetY = value; }
		}

		public static Matrix2D Identity
		{
			get
			{
				// default(Matrix2D) is all zeros, not identity, so the diagonal has to be set
				// explicitly.
				Matrix2D result = default(Matrix2D);
				result.M11 = 1.0;
				result.M22 = 1.0;
				return result;
			}
		}

		public override string ToString()
		{
			return string.Format(fraD.xraI.qESJ(218176), M11, M12, M21, M22, OffsetX, OffsetY);
		}

		/// <summary>
		/// Invalid makes this return true, because every one of its components is NaN.
		/// </summary>
		public bool HasInvalidComponent()
		{
			return global::MathUtilities.MathExtensions.IsNaNOrInfinity(M11)
				|| global::MathUtilities.MathExtensions.IsNaNOrInfinity(M12)
				|| global::MathUtilities.MathExtensions.IsNaNOrInfinity(M21)
				|| global::MathUtilities.MathExtensions.IsNaNOrInfinity(M22)
				|| global::MathUtilities.MathExtensions.IsNaNOrInfinity(OffsetX)
				|| global::MathUtilities.MathExtensions.IsNaNOrInfinity(OffsetY);
		}

		/// <summary>
		/// Each component is tested against 1 or 0 within 1E-05, so small rounding leftovers still
		/// count as identity.
		/// </summary>
		public bool IsIdentity()
		{
			return global::MathUtilities.MathExtensions.IsOne(M11, 1E-05)
				&& global::MathUtilities.MathExtensions.IsZero(M12, 1E-05)
				&& global::MathUtilities.MathExtensions.IsZero(M21, 1E-05)
				&& global::MathUtilities.MathExtensions.IsOne(M22, 1E-05)
				&& global::MathUtilities.MathExtensions.IsZero(OffsetX, 1E-05)
				&& global::MathUtilities.MathExtensions.IsZero(OffsetY, 1E-05);
		}

		public Matrix2D(double m11, double m12, double m21, double m22, double offsetX = 0.0, double offsetY = 0.0)
		{
			Lraj.eraw.uYtZJ6();
			this.m11 = m11;
			this.m12 = m12;
			this.m21 = m21;
			this.m22 = m22;
			this.offsetX = offsetX;
			this.offsetY = offsetY;
		}

		/// <summary>
		/// Theta is in radians, as Math.Cos and Math.Sin expect. Reading x' = M11·x + M12·y, a
		/// theta of π/2 sends (1,0) to about (0,1).
		/// </summary>
		public static Matrix2D Rotation(double theta)
		{
			double cos = Math.Cos(theta);
			double sin = Math.Sin(theta);
			Matrix2D result = default(Matrix2D);
			result.M11 = cos;
			result.M22 = cos;
			result.M12 = 0.0 - sin;
			result.M21 = sin;
			return result;
		}

		public bool IsCloseTo(Matrix2D other)
		{
			return global::MathUtilities.MathExtensions.IsClose(M11, other.M11, 1E-05)
				&& global::MathUtilities.MathExtensions.IsClose(M21, other.M21, 1E-05)
				&& global::MathUtilities.MathExtensions.IsClose(M12, other.M12, 1E-05)
				&& global::MathUtilities.MathExtensions.IsClose(M22, other.M22, 1E-05)
				&& global::MathUtilities.MathExtensions.IsClose(OffsetX, other.OffsetX, 1E-05)
				&& global::MathUtilities.MathExtensions.IsClose(OffsetY, other.OffsetY, 1E-05);
		}

		public static Matrix2D Translation(double x, double y)
		{
			Matrix2D result = default(Matrix2D);
			result.M11 = 1.0;
			result.M22 = 1.0;
			result.OffsetX = x;
			result.OffsetY = y;
			return result;
		}

		/// <summary>
		/// Computes this · other with the offsets treated as a third column. For example,
		/// Rotation(π/2) * Translation(2,3) gives offsets (-3, 2), the translation rotated, while
		/// Translation(2,3) * Rotation(π/2) keeps offsets (2, 3).
		/// </summary>
		public Matrix2D Multiply(Matrix2D other)
		{
			Matrix2D result = default(Matrix2D);
			result.M11 = M12 * other.M21 + M11 * other.M11;
			result.M12 = M12 * other.M22 + M11 * other.M12;
			result.OffsetX = M12 * other.OffsetY + M11 * other.OffsetX + OffsetX;
			result.M21 = M22 * other.M21 + M21 * other.M11;
			result.M22 = M22 * other.M22 + M21 * other.M12;
			result.OffsetY = M22 * other.OffsetY + M21 * other.OffsetX + OffsetY;
			return result;
		}

		public static Matrix2D operator *(Matrix2D a, Matrix2D b)
		{
			return a.Multiply(b);
		}

		public Matrix2D Invert()
		{
			// The determinant is passed into IsSingular so that it is not computed twice.
			double det = Determinant();
			if (IsSingular(det))
			{
				return Invalid;
			}
			Matrix2D result = default(Matrix2D);
			result.M11 = M22 / det;
			result.M12 = (0.0 - M12) / det;
			// The offsets are the negated inverse linear part applied to the old offsets. For
			// example, Translation(2,3).Invert() has det 1 and offsets (-2, -3).
			result.OffsetX = (OffsetY * M12 - OffsetX * M22) / det;
			result.M21 = (0.0 - M21) / det;
			result.M22 = M11 / det;
			result.OffsetY = (OffsetX * M21 - OffsetY * M11) / det;
			return result;
		}

		public double Determinant()
		{
			return M11 * M22 - M12 * M21;
		}

		/// <summary>
		/// A NaN argument is a sentinel that means the determinant should be computed here.
		/// </summary>
		public bool IsSingular(double det = double.NaN)
		{
			if (global::MathUtilities.MathExtensions.IsNaN(det))
			{
				det = Determinant();
			}
			// The tolerance scales with the squared size of the linear part. For identity it is
			// 2/100000 = 2E-05, so a det of 1 gives false.
			double tolerance = (M11 * M11 + M22 * M22 + M12 * M12 + M21 * M21) / 100000.0;
			if (!global::MathUtilities.MathExtensions.IsZero(det, tolerance))
			{
				return false;
			}
			// This line is reached only when IsZero accepts det. For example, (1,1,1,1) has det 0
			// and tolerance 4E-05, so the result is true.
			return det < 0.01;
		}

		static Matrix2D()
		{
			Lraj.eraw.uYtZJ6();
			// This builds Invalid, starting from the zeroed default and setting all six components
			// to NaN.
			Matrix2D result = default(Matrix2D);
			result.M11 = double.NaN;
			result.M12 = double.NaN;
			result.M21 = double.NaN;
			result.M22 = double.NaN;
			result.OffsetX = double.NaN;
			result.OffsetY = double.NaN;
			Invalid = result;
		}
	}
}
