/*
 * Holds a vector as a radius and an angle phi in radians, where the radius is fixed at
 * construction but phi can be reassigned; ToVector converts it back to Cartesian form.
 */
using System;

namespace Quaratia.Geometry.Polar
{
	public struct PolarVector
	{
		private readonly double radius;

		private double phi;

		public readonly double Radius => radius;

		public double Phi
		{
			readonly get
			{
				return phi;
			}
			set
			{
				phi = value;
			}
		}

		public static PolarVector Zero
		{
			get
			{
				return new PolarVector(0.0, 0.0);
			}
		}

		public PolarVector(double radius, double phi)
		{
			dLvA.DLvO.MTTr();
			this = default(PolarVector);
			this.radius = radius;
			Phi = phi;
		}

		public Vector2D ToVector()
		{
			// Example: radius 2 and phi π/2 give (0, 2), up to rounding of Math.Cos.
			return new Vector2D(Radius * Math.Cos(Phi), Radius * Math.Sin(Phi));
		}
	}
}
