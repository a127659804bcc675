/*
 * Wraps one WrKo value in a drVX subclass, and every override reads or replaces that Color. The
 * static members build instances from preset WrKo values, while CFQa and YFQf hand the color to
 * new ErKs objects. Equality and hashing depend only on Color.
 */
using XrKJ;
using GrVi;
using PrKP;
using FrKM;
using zrxP;
using DrxM;

namespace Mrn8
{
    public partial class Xrna : drVX
    {
		public override WrKo Color { get; set; }
		public Xrna(WrKo color) { Color = color; }
		public override bool rFQH() { return Color.XnZj(); }
		public override bool IsTransparent { get { return Color.InZG(); } }
		public override bool TFQX() { return Color.BnZq(); }
		public override bool XFQy() { return Color.HnZn(); }
        public static Xrna TcI8() { return new Xrna(WrKo.znLg()); }
        public static Xrna Black { get { return new Xrna(WrKo.Black);} }
        public static Xrna TcEr() { return new Xrna(WrKo.WnfR()); }
        
        public override xrK4 CFQa(zrxP.Erx4 fragment, bool isFragment = false)
        {
            return new ErKs(Color);
        }
		public override xrK4 YFQf(prxs factory)
		{
			return new ErKs(WrKo.fnUz(255, Color));
		}

		public override drVX mFQ4()
		{
			return new Xrna(Color);
		}
		
		public override string ToString()
		{
			return base.ToString() + fraD.xraI.qESJ(35694) + Color.ToString();
		}

		public override void IFQ2(double x)
		{
			// Because Color changes in place here, Equals and GetHashCode give different results
			// afterwards.
			Color = Color.hnQI(x);
		}

		public override bool Equals(object o)
		{
			var val = o as Xrna;
			// A null argument, or an object that is not an Xrna, gives false.
			if (val != null)
			{
				return Color == val.Color;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return Color.GetHashCode();
		}

		public override double gFQt(out drVX solidColor)
		{
			var b = Color;
			// solidColor keeps the same color with alpha set to 255, while the return value comes
			// from the original Color.
			solidColor = new Xrna(b.WithAlpha(255));

			return b.tnQW();
		}
	}
}
