/*
 * Rotates about the origin by an angle given in degrees. The angle is kept so that Describe and
 * Clone can rebuild the transform.
 */
using System;
using System.Globalization;
using lLQ0;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace SvgImport.Transforms
{
	public class RotateTransform : SvgTransform
	{
		public readonly double Angle;

		public RotateTransform(double angle, SvgTransform parent = null)
			: base(parent)
		{
			// For example, 90 degrees gives sin 1 and cos about 0, which go into the rotation
			// about dAPE.Zero.
			double radians = NumericExtensions.ToRadians(angle);
			Angle = angle;
			double sin = Math.Sin(radians);
			double cos = Math.Cos(radians);
			Matrix = dAPE.CreateRotation(dAPE.Zero, sin, cos);
		}

		protected override string Describe()
		{
			return string.Format(CultureInfo.InvariantCulture, ELQe.ULf1(522152), Angle);
		}

		public override SvgTransform Clone()
		{
			// Rebuilds the matrix from Angle instead of copying Matrix.
			return new RotateTransform(Angle, CloneParent());
		}
	}
}
