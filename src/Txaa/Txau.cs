/*
 * Wraps a six-value affine matrix as a Kxaq.nxa7 node stored in TWa8, built from an array or from
 * an existing AffineTransform. Both public constructors chain to the private one, which only
 * passes the parent to the base. Clone copies TWa8 into a node with the same IWaZ() parent, and
 * YWaH formats the six values in the order the array constructor reads them.
 */
using System;
using System.Globalization;

namespace Txaa
{
	public partial class Txau : Kxaq.nxa7
	{
		public Txau(double[] elements, Kxaq.nxa7 parent = null) : this(parent)
		{
			if (elements == null)
			{
				throw new ArgumentNullException(wxDc.FxDB.bJku(291100));
			}
			if (elements.Length != 6)
			{
				throw new ArgumentException(hVv.VV2.DT1g(wxDc.FxDB.bJku(534102)));
			}
			// The array order is M11, M21, M12, M22, OffsetX, OffsetY, so {2, 0, 0, 3, 10, 20}
			// sets M11=2, M22=3 and the offset to (10, 20).
			global::Geometry.AffineTransform matrix = default(global::Geometry.AffineTransform);
			matrix.SetM11(elements[0]);
			matrix.SetM21(elements[1]);
			matrix.SetM12(elements[2]);
			matrix.SetM22(elements[3]);
			matrix.SetOffsetX(elements[4]);
			matrix.SetOffsetY(elements[5]);
			this.TWa8 = matrix;
		}
		public Txau(global::Geometry.AffineTransform matrix, Kxaq.nxa7 parent = null) : this(parent)
		{
			this.TWa8 = matrix;
		}

		private Txau(Kxaq.nxa7 parent) : base(parent)
		{
		}

		protected override string lChS()
		{
			return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(534156), Array.Empty<object>());
		}

		public override Kxaq.nxa7 Clone()
		{
			return new Txau(this.IWaZ())
			{
				TWa8 = this.TWa8
			};
		}

		public static string YWaH(global::Geometry.AffineTransform matrix)
		{
			return global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(534182), new object[]
			{
				matrix.M11(),
				matrix.M21(),
				matrix.M12(),
				matrix.M22(),
				matrix.OffsetX(),
				matrix.OffsetY()
			});
		}
        internal static bool od6Y()
        {
            return Kd6h == null;
        }

        internal static Txau Dd6X()
        {
            return Kd6h;
        }
		private static Txau Kd6h;
	}
}
