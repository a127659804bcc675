using System;

namespace gxqi
{
	/// <summary>
	/// Polar form of a Geometry.Vector2D (Vector2D.ToPolar): a radius and the angle phi in radians.
	/// The radius is fixed, the angle can be set. Build C's copy of build A's
	/// Quaratia.Geometry.Polar.PolarVector.
	/// </summary>
	public struct qxqZ
	{
		private readonly double radius;

		private double phi;

		public qxqZ(double radius, double phi)
		{
			this.radius = radius;
			this.phi = phi;
		}

		/// <summary>
		/// The zero vector: radius 0 at angle 0.
		/// </summary>
		public static qxqZ TWMZ()
		{
			return new qxqZ(0.0, 0.0);
		}

		/// <summary>
		/// The angle phi, in radians.
		/// </summary>
		public double AWME()
		{
			return phi;
		}

		public void JWMI(double value)
		{
			phi = value;
		}

		/// <summary>
		/// Back to cartesian form; the inverse of Vector2D.ToPolar up to rounding.
		/// </summary>
		public global::Geometry.Vector2D iWMQ()
		{
			return new global::Geometry.Vector2D(radius * Math.Cos(phi), radius * Math.Sin(phi));
		}
	}
}
