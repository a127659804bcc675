using System.Globalization;

namespace bxaG
{
	public class Qxa8 : Kxaq.nxa7
	{
		public Qxa8(cxuS.UxuM size, Kxaq.nxa7 parent = null) : base(parent)
		{
			// A size is treated as an offset: Width becomes X and Height becomes Y.
			this.bWaV = new Vxq4.vxqL(size.Width, size.Height);
			this.TWa8 = qU0.pUt.QTJy(size.Width, size.Height);
		}
		public Qxa8(Vxq4.vxqL offset, Kxaq.nxa7 parent = null) : base(parent)
		{
            bWaV = offset;
            TWa8 = qU0.pUt.QTJy(offset.X, offset.Y);
        }

		protected override string lChS()
		{
			return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(534250), this.bWaV.X, this.bWaV.Y);
		}

		/// <summary>
		/// Translation only shifts the point, e.g. (1,2) offset by (10,5) gives (11,7).
		/// </summary>
		public override Vxq4.vxqL XCh5(Vxq4.vxqL point)
		{
			return point + this.bWaV;
		}

		public override Kxaq.nxa7 Clone()
		{
			return new Qxa8(this.bWaV, this.IWaZ());
		}

		public static string wWaF(Vxq4.vxqL offset)
		{
			return wxDc.FxDB.bJku(534292) + offset.AWhz() + wxDc.FxDB.bJku(22070);
		}

		public Vxq4.vxqL bWaV;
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
