/*
 * Builds a rotation nxa7 from an angle. IWaf keeps the angle as given, and TWa8 is a rotation
 * about the origin, made from the sine and cosine of the value returned by ToRadians.
 */
using System;
using System.Globalization;

namespace bxaL
{
	public class Wxaj : Kxaq.nxa7
	{
		public Wxaj(double angle, Kxaq.nxa7 parent = null) : base(parent)
		{
			double radians = global::Shared.Numerics.NumberExtensions.ToRadians(angle);
			this.IWaf = angle;
			double sin = Math.Sin(radians);
			double cos = Math.Cos(radians);
			this.TWa8 = global::Geometry.Vector2D.CreateRotation(global::Geometry.Vector2D.Zero, sin, cos);
		}

		protected override string lChS()
		{
			return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(534350), this.IWaf);
		}

		public override Kxaq.nxa7 Clone()
		{
			// Clone rebuilds from IWaf, so the matrix is computed again rather than copied.
			return new Wxaj(this.IWaf, this.IWaZ());
		}

		public readonly double IWaf;
        internal static Wxaj xd6o;
        internal static bool Sd6T()
        {
            return xd6o == null;
        }

        internal static Wxaj vd6H()
        {
            return xd6o;
        }
	}
}
