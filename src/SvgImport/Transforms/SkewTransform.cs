/*
 * Skews along X or along Y by an angle in degrees. The tangent is written into one component of
 * the matrix that BVK6() returns.
 */
using System;
using System.Globalization;
using kVK3 = global::Geometry.Matrix;
using lLQ0;
using Utilities.Numerics;

namespace SvgImport.Transforms
{
	/// <summary>
	/// Tangent offset.
	/// </summary>
	public class SkewTransform : SvgTransform
	{
		private readonly double angle;
		private readonly bool isSkewX;

		public SkewTransform(double angle, bool skewX, SvgTransform parent = null)
			: base(parent)
		{
			this.angle = angle;
			isSkewX = skewX;
			Matrix = kVK3.BVK6();
			// For example, 45 degrees gives a tangent of about 1, and angles near 90 give very
			// large values.
			double tangent = Math.Tan(NumericExtensions.ToRadians(this.angle));
			if (skewX)
			{
				Matrix.OVK0(tangent);
			}
			else
			{
				Matrix.jVKZ(tangent);
			}
		}

		protected override string Describe()
		{
			// The axis flag chooses which of two fixed strings goes into the description.
			return string.Format(CultureInfo.InvariantCulture, ELQe.ULf1(522178), angle, isSkewX ? ELQe.ULf1(30630) : ELQe.ULf1(30624));
		}

		public override SvgTransform Clone()
		{
			return new SkewTransform(angle, isSkewX, CloneParent());
		}
	}
}
