/*
 * Text label tied to a style, with the same text used as its tooltip. When f3C.CTGv() holds and
 * the style is an lxxp for which both EmBs and sCyZ return false, its LibraryName is appended to
 * the text between two resource strings.
 */
using Quaratia.Platform;
using fnN;
using HxxX;
using Qf6;
using V0H;
using XxxR;
using a3j;

namespace StyleLabels
{
	public class StyleLabel<TStyle> : TextLabel where TStyle : jxx6
	{
		private readonly TStyle style;

		public TStyle Style => style;

		public StyleLabel(TStyle style, string text, TStyle secondaryStyle)
			: base("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
		{
			xn3.TsF3<double>(this, QfZ.rs1N, 10.0);
			this.style = style;
			if (f3C.CTGv())
			{
				lxxp library = (object)style as lxxp;
				if (pxsC.gxsT.op_Inequality(library, null) && !library.EmBs() && !library.sCyZ())
				{
					text += wxDc.FxDB.bJku(22062) + library.LibraryName + wxDc.FxDB.bJku(22070);
				}
			}
			Text = text;
			ToolTip = text;
		}
	}
}
