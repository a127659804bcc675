/*
 * Supplies layout sizes from a live text box: xF8j ignores its flag and defers to JF88, which
 * pairs the requested width with the box's own height.
 */
using fjL;

namespace IBd
{
	public class mB3 : fjt
	{
		public mB3(v2g.k2S underlyingTextBox, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOptions) : base(null, lineHeightOptions)
		{
			this.underlyingTextBox = underlyingTextBox;
		} 
		private readonly v2g.k2S underlyingTextBox;

		private v2g.k2S UnderlyingTextBox => underlyingTextBox;

		public override fjt.jrhO xF8j(double width, bool f = true)
		{
				return this.JF88(width);
		}
		protected override fjt.jrhO JF88(double width)
		{
			// At a width of exactly 10000, sizing instead goes to a new object built from the
			// box's attributed string with browser line heights.
			if (width == 10000d)
			{
				return B7o.O78.jq5V().IFRf(new t5S.a5n(UnderlyingTextBox.AttributedString, (qrnZ.BrnB)null),
					Quaratia.Platform.RichTextServices.LineHeightOptions.Browser).xF8j(width, true);
			}
			double h = UnderlyingTextBox.nFxp();
			return new fjt.jrhO(new xrnm.wrnp(width, h), null, false);
		}
	}

}
