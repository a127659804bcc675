using System.Text;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Util;

namespace Quaratia.DocumentModel.Interaction
{
	public class RotateWidgetInfo : ActionInfo
	{
		private StringLiteral degLit;
		private double duration;
		private MoveBehavior moveType;
		private string anchor;
		private bool isClockwise;
		private StringLiteral xOffsetLit;
		private StringLiteral yOffsetLit;
		private AnimationEasing easing;

		public RotateWidgetInfo(gzw.qzn page, System.Guid id) : base(page, id) { }

		/// <summary>
		/// A fresh rotation turns clockwise by a delta with no easing, default anchor and default
		/// offsets; writing the fields directly records no undo step here.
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
		/// Only the degree literal gets scopes, which matches the setters, where only degrees are
		/// built with a repeater scope.
		/// </summary>
		public override void SetColumnScopes(ExpressionScopeInfo repeaterScope, ExpressionScopeInfo loadingRepeaterScope)
		{
			DegreeLiteral.RepeaterScope = repeaterScope;
			DegreeLiteral.TargetRepeaterScope = loadingRepeaterScope;
		}

		public override string GetSentence(IdWithRepeaterInfo target = null)
		{
			string str = "";

			var rType = RotateType;

			// Any behavior other than Absolute or Delta gives an empty sentence, so no direction,
			// anchor or offset text is added.
			switch (rType)
			{
				case MoveBehavior.Absolute:
					str = string.Format(Localize.GetString("Inter_SentenceRotateDegreesAbsolute"), DegreeLiteral.LiteralTextValue);
					break;
				case MoveBehavior.Delta:
					str = string.Format(Localize.GetString("Inter_SentenceRotateDegreesDelta"), DegreeLiteral.LiteralTextValue);
					break;
				default:
					return str;
			}

			// Duration is shown only when easing is set; with no easing the sentence leaves it
			// out.
			if (Easing != AnimationEasing.None)
			{
				str = string.Format("{0} {1} {2}", str, IxConstants.ToIxString(Easing), Duration);
			}

			var rotateDirection = "";
			if (Clockwise) rotateDirection = Localize.GetString("Inter_SentenceRotateClockwise"); else rotateDirection = Localize.GetString("Inter_SentenceRotateCounterClockwise");

			// The anchor text is always added, even when the anchor is the default, unlike in
			// GetDetailsSentence.
			var extras = string.Format(Localize.GetString("Inter_SentenceRotateAnchor"), Anchor);

			extras = extras + (!EmptyOffset ? string.Format(Localize.GetString("Inter_SentenceRotateOffset"), OffsetXLiteral.LiteralTextValue, OffsetYLiteral.LiteralTextValue) : "");

			// The parts are joined with no separator, so any spacing has to come from the
			// localized strings.
			return str + rotateDirection + extras;
		}

		public override string GetSentenceHumanized(string name, IdWithRepeaterInfo target)
		{
			var str = "";

			var rType = RotateType;

			switch (rType)
			{
				case MoveBehavior.Absolute:
					str = string.Format(Localize.GetString("Inter_SentenceRotateToDegrees"), DegreeLiteral.LiteralTextValue);
					break;
				case MoveBehavior.Delta:
					str = string.Format(Localize.GetString("Inter_SentenceRotateByDegrees"), DegreeLiteral.LiteralTextValue);
					break;
				default:
					return str;
			}

			return name + " " + str;
		}

		/// <summary>
		/// Only settings that differ from the defaults are listed; a clockwise rotation with
		/// default anchor, no easing and empty offsets gives an empty string.
		/// </summary>
		public override string GetDetailsSentence()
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

		public override string TypeName => "RotateWidget";

		/// <summary>
		/// Each property setter records an undo step after it stores the value, one step per call,
		/// even when the value has not changed.
		/// </summary>
		public double Duration
		{
			get => duration;
			set
			{
				duration = value;
				AddUndo();
			}
		}

        public MoveBehavior RotateType
        {
            get => moveType;
            set
            {
                moveType = value;
                AddUndo();
            }
        }

        public StringLiteral DegreeLiteral
        {
            get => degLit;
            set
            {
                degLit = value;
                AddUndo();
            }
        }

        public bool Clockwise
        {
            get => isClockwise;
            set
            {
                isClockwise = value;
                AddUndo();
            }
        }

        public AnimationEasing Easing
        {
            get => easing;
            set
            {
                easing = value;
                AddUndo();
            }
        }

        public StringLiteral OffsetXLiteral
        {
	        get => xOffsetLit;
	        set
	        {
		        xOffsetLit = value;
		        AddUndo();
	        }
        }

        public StringLiteral OffsetYLiteral
        {
	        get => yOffsetLit;
	        set
	        {
		        yOffsetLit = value;
		        AddUndo();
	        }
        }
        
        /// <summary>
        /// The offset counts as empty only when both axes are empty or the default; one non-default
        /// axis makes both values show in the sentences.
        /// </summary>
        private bool EmptyOffset => (OffsetXLiteral.LiteralTextValue == IxConstants.DefaultOffsetValue || string.IsNullOrEmpty(OffsetXLiteral.LiteralTextValue)) && (OffsetYLiteral.LiteralTextValue == IxConstants.DefaultOffsetValue || string.IsNullOrEmpty(OffsetYLiteral.LiteralTextValue));

        public string Anchor
        {
	        get => anchor;
	        set
	        {
		        anchor = value;
		        AddUndo();
	        }
        }
	}
}
