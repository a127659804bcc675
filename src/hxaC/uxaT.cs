/*
 * Builds a scale nxa7. sWa2 keeps the width and height factors, and TWa8 puts them in M11 and M22.
 * XCh5 scales a point component by component, and Clone rebuilds the transform from sWa2.
 */
using System.Globalization;

namespace hxaC
{
	public class uxaT : Kxaq.nxa7
	{
		public uxaT(global::Quaratia.SizeD scale, Kxaq.nxa7 parent = null) : base(parent)
		{
			// Only M11 and M22 are set; every other entry keeps what default(AffineTransform)
			// holds.
			global::Geometry.AffineTransform matrix = default(global::Geometry.AffineTransform);
			matrix.SetM11(scale.Width);
			matrix.SetM22(scale.Height);
			this.TWa8 = matrix;
			this.sWa2 = scale;
		}

		protected override string lChS()
		{
			return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(534316), this.sWa2.Width, this.sWa2.Height);
		}

		public override global::Geometry.Vector2D XCh5(global::Geometry.Vector2D point)
		{
			// Scale (2, 3) maps point (4, 5) to (8, 15).
			return new global::Geometry.Vector2D(this.sWa2.Width * point.X, this.sWa2.Height * point.Y);
		}

		public override Kxaq.nxa7 Clone()
		{
			return new uxaT(this.sWa2, this.IWaZ());
		}

		public global::Quaratia.SizeD sWa2;
        private static uxaT Pd6S;
        internal static bool Pd65()
        {
            return Pd6S == null;
        }

        internal static uxaT Ld6k()
        {
            return Pd6S;
        }
	}
}
