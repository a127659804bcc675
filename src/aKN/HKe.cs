/*
 * Paints a square of size xLi filled with a palette colour, with ULl drawn bold and centred at
 * font size GLR. The whole drawing is at 0.2 opacity when yYLP() is false.
 */
using System;
using DrxM;
using FrKM;
using irxv;
using lrbk;
using N7s;
using orKY;
using sO9;
using xrnm;
using XrKJ;

namespace aKN
{
	public partial class HKe : UIBase
	{
		private readonly string ULl;

		private readonly double GLR;

		private readonly wrnp xLi;

		private static readonly WrKo[] palette;

		private void JLu(object sender, v7P e)
		{
			FrbA graphics = e.OqSN();
			double opacity = yYLP() ? 1.0 : 0.2;
			using (lrVk.hrVA.vnvb(graphics, default(srxh), opacity, double.NaN))
			{
				// ULl must be exactly one character or Convert.ToChar throws. For example, "A"
				// (65) picks palette[65 % 6] = palette[5].
				ErKs background = new ErKs(palette[Convert.ToChar(ULl) % palette.Length]);
				prxs bounds = new prxs(0.0, 0.0, xLi);
				graphics.YFQo(background, bounds);
				DrKi font = new DrKi(B7o.O78.cq50().kqah(), GLR);
				font.Bold = true;
				graphics.FFQe(ULl, font, new ErKs(WrKo.WnfR()), bounds, TextFormatting.TextFormat.Centered());
			}
		}

		static HKe()
		{
			palette = new WrKo[6]
			{
				WrKo.NnTn(),
				WrKo.rnfw(),
				WrKo.qnL4(),
				WrKo.Rnfp(),
				WrKo.TnhG(),
				WrKo.snLw()
			};
		}
	}
}
