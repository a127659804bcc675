/*
 * GetStyle maps a TreeTextRunStyle to one of three shared FilledTextStyle instances. All three use
 * the font name and size from B12G.C123.v128(). Case is bold with NodeTextColor fill, Action is
 * bold and near-aligned, and the default is near-aligned.
 */
using Quaratia.Client.WindowlessControls;
using iO8F;

namespace TreeStyles {
	public static class TreeTextRunStyleExtensions {

		/// <summary>
		/// Static readonly fields are built once when the type initializes, so font values are read
		/// at that moment only.
		/// </summary>
		public static readonly FilledTextStyle ActionStyle = new FilledTextStyle(lLQ0.ELQe.ULf1(32120), false) {
			FontName = B12G.C123.v128().XUBP(),
			FontSize = B12G.C123.v128().DUYg(),
			HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
			Bold = Quaratia.Constants.BoolOverride.TRUE
		};

		public static readonly FilledTextStyle CaseStyle = new FilledTextStyle(lLQ0.ELQe.ULf1(32178), false) {
			FontName = B12G.C123.v128().XUBP(),
			FontSize = B12G.C123.v128().DUYg(),
			Bold = Quaratia.Constants.BoolOverride.TRUE,
			ForeGroundFill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().NodeTextColor)
		};

		public static readonly FilledTextStyle DefaultStyle = new FilledTextStyle(lLQ0.ELQe.ULf1(32232), false) {
			FontName = B12G.C123.v128().XUBP(),
			FontSize = B12G.C123.v128().DUYg(),
			HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near
		};

		/// <summary>
		/// Any value but Case or Action, including undefined enum values, gets DefaultStyle.
		/// </summary>
		public static FilledTextStyle GetStyle(this TreeTextRunStyle style) {
			FilledTextStyle result;
			if (style == TreeTextRunStyle.Case) {
				result = TreeTextRunStyleExtensions.CaseStyle;
			} else if (style == TreeTextRunStyle.Action) {
				result = TreeTextRunStyleExtensions.ActionStyle;
			} else {
				result = TreeTextRunStyleExtensions.DefaultStyle;
			}
			return result;
		}

	}
}
