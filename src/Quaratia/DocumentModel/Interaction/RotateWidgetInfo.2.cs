using Quaratia.DocumentModel.Expressions;
using Localize = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Interaction
{
	// The members of RotateWidgetInfo that need IxConstants.DefaultAnchorValue, the default anchor
	// name, whose text the code hides (build A's rotate panel falls back to a hidden string).
	public partial class RotateWidgetInfo
	{
		/// <summary>
		/// A fresh rotation turns clockwise by a delta with no easing, default anchor and default
		/// offsets; writing the fields directly raises no InfoChanged here.
		/// </summary>
		public RotateWidgetInfo(gzw.qzn page, double duration) : base(page)
		{
			this.duration = duration;
			degLit = new StringLiteral(Vmsi(), IxConstants.DefaultDegreesValue, null, null, null);
			moveType = MoveBehavior.Delta;
			isClockwise = true;
			easing = AnimationEasing.None;
			anchor = IxConstants.DefaultAnchorValue;
			xOffsetLit = new StringLiteral(Vmsi(), IxConstants.DefaultOffsetValue, null, null, null);
			yOffsetLit = new StringLiteral(Vmsi(), IxConstants.DefaultOffsetValue, null, null, null);
		}

		/// <summary>
		/// Only settings that differ from the defaults are listed; a clockwise rotation with
		/// default anchor, no easing and empty offsets gives an empty string.
		/// </summary>
		public string GetDetailsSentence()
		{
			string str = "";

			if (!Clockwise)
			{
				str = str + Localize.GetString("Inter_RotateWidgetCounterClockwise");
			}

			if (Anchor != IxConstants.DefaultAnchorValue)
			{
				str = str + Localize.GetString("Inter_RotateWidgetAnchoredAt") + " " + IxConstants.Localize(Anchor) + " ";
			}

			if (Easing != AnimationEasing.None)
			{
				str = str + string.Format("{0} {1}", IxConstants.ToIxString(Easing), Duration);
			}

			if (!EmptyOffset)
			{
				str = str + string.Format(Localize.GetString("Inter_RotateWidgetOffsetWithXAndY"), OffsetXLiteral.LiteralTextValue, OffsetYLiteral.LiteralTextValue);
			}

			return str;
		}

	}
}
