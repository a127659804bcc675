/*
 * Wraps one color value behind the qAlB base type, answering each query by calling into that color
 * and building RABF brushes from it.
 */
namespace QuaratiaRP
{
	using OART4 = dLvA.DLvO;
	using ELQe = lLQ0.ELQe;
	using WABl = KABK.fABu;
	using UAX1 = NA5v.GA5f;
	using pA5n = global::Geometry.Rect;
	using qAlB = gAlY.qAlB;
	using RABF = oABs.ColorBrush;
	using bABM = uABq.BrushBase;


	public class QMc4
		: qAlB
	{
		private WABl color;

		public QMc4(WABl color)
		{
			// OART4.MTTr() runs before the color is stored, and the static factories and iFNW all
			// go through this constructor.
			OART4.MTTr();

			this.Color = color;
		}

		public override WABl Color
		{
			get
			{
				return color;
			}

			set
			{
				color = value;
			}
		}
		public override bool tFNf() => Color.aAd8();
		public override bool IsTransparent => Color.VAd2();
		public override bool vFNv() => Color.dAmr();

		public override bool fFNn() => Color.BAmN();
		public static QMc4 iMcJ() => new QMc4(WABl.QAY8());
		public static QMc4 Black => new QMc4(WABl.Black);
		public static QMc4 TMcz() => new QMc4(WABl.jAt1());

		/// <summary>
		/// Both parameters are ignored, so the brush depends only on Color.
		/// </summary>
		public override bABM AFNe(UAX1 epsilon, bool fromVector = false) => new RABF(Color);

		/// <summary>
		/// The rect argument is unused; the brush color comes from WABl.HABD applied to 255 and
		/// Color.
		/// </summary>
		public override bABM gFN0(pA5n alpha) => new RABF(WABl.HABD(255, Color));

		/// <summary>
		/// The copy holds its own field, so a later EFNX on one instance leaves the other's Color
		/// unchanged.
		/// </summary>
		public override qAlB iFNW() => new QMc4(Color);

		public override string ToString() => base.ToString() + ELQe.ULf1(34912) + Color.ToString();

		public override void EFNX(double alpha)
		{
			Color = Color.tAYx(alpha);
		}

		/// <summary>
		/// Only the Color values are compared, matching GetHashCode. Null or any non-QMc4 argument
		/// gives false.
		/// </summary>
		public override bool Equals(object other)
		{
			var temp = other as QMc4;

			if (temp != null)
			{
				return Color == temp.Color;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return Color.GetHashCode();
		}

		/// <summary>
		/// The returned number comes from DAYo on the unchanged Color. The out value wraps the
		/// WithAlpha(255) result.
		/// </summary>
		public override double aFNZ(out qAlB saturation)
		{
			var color = Color.WithAlpha(255);
			saturation = new QMc4(color);
			return Color.DAYo();
		}
	}
}
