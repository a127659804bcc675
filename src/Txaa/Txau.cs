using System;
using System.Globalization;

namespace Txaa
{
	public partial class Txau : Kxaq.nxa7
	{
		/// <summary>
		/// Takes exactly six matrix elements, in the order used by the six setters below.
		/// </summary>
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
			qU0.pUt matrix = default(qU0.pUt);
			matrix.XTJW(elements[0]);
			matrix.CTJO(elements[1]);
			matrix.nTJu(elements[2]);
			matrix.vTJa(elements[3]);
			matrix.QTJP(elements[4]);
			matrix.yTJ1(elements[5]);
			this.TWa8 = matrix;
		}
		public Txau(qU0.pUt matrix, Kxaq.nxa7 parent = null) : this(parent)
		{
			this.TWa8 = matrix;
		}

		protected override string lChS()
		{
			return string.Format(CultureInfo.InvariantCulture, wxDc.FxDB.bJku(534156), Array.Empty<object>());
		}

		/// <summary>
		/// The matrix is a struct assigned by value, so the clone has its own copy.
		/// </summary>
		public override Kxaq.nxa7 Clone()
		{
			return new Txau(this.IWaZ())
			{
				TWa8 = this.TWa8
			};
		}

		public static string YWaH(qU0.pUt matrix)
		{
			return PUi.uUy.TTmJ(wxDc.FxDB.bJku(534182), new object[]
			{
				matrix.LTJm(),
				matrix.WTJ4(),
				matrix.FTJJ(),
				matrix.tTJx(),
				matrix.yTJg(),
				matrix.oTJ3()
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
