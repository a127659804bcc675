/*
 * Represents a pure translation as a Kxaq.nxa7 node: the offset is kept in bWaV and is turned into
 * a translation matrix in TWa8 only inside the constructors. XCh5 moves a point by bWaV directly,
 * and Clone rebuilds from bWaV and the IWaZ() parent, so the clone's TWa8 is recomputed.
 */
using System.Globalization;

namespace bxaG
{
	public class Qxa8 : Kxaq.nxa7
	{
		public Qxa8(global::Quaratia.SizeD size, Kxaq.nxa7 parent = null) : base(parent)
		{
			// A size of 5×8 gives offset (5, 8), so XCh5 maps (1, 1) to (6, 9).
			this.bWaV = new global::Geometry.Vector2D(size.Width, size.Height);
			this.TWa8 = global::Geometry.AffineTransform.Translation(size.Width, size.Height);
		}
		public Qxa8(global::Geometry.Vector2D offset, Kxaq.nxa7 parent = null) : base(parent)
		{
            bWaV = offset;
            TWa8 = global::Geometry.AffineTransform.Translation(offset.X, offset.Y);
        }

		protected override string lChS()
		{
			return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(534250), this.bWaV.X, this.bWaV.Y);
		}

		public override global::Geometry.Vector2D XCh5(global::Geometry.Vector2D point)
		{
			return point + this.bWaV;
		}

		public override Kxaq.nxa7 Clone()
		{
			return new Qxa8(this.bWaV, this.IWaZ());
		}

		public static string wWaF(global::Geometry.Vector2D offset)
		{
			return wxDc.FxDB.bJku(534292) + offset.ToFormattedString() + wxDc.FxDB.bJku(22070);
		}

		public global::Geometry.Vector2D bWaV;
        internal static Qxa8 Xd6N;
        internal static bool Vd6p()
        {
            return Xd6N == null;
        }

        internal static Qxa8 Ed6P()
        {
            return Xd6N;
        }
    }
}
