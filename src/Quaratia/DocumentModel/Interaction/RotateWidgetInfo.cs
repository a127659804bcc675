/*
 * Holds the rotate settings for one target and renders them as localized sentences. Every property
 * setter stores its value and raises InfoChanged. GetText builds the full sentence from the rotate
 * type's degree phrase, optional easing and duration, direction, anchor and offsets.
 * GetSentenceHumanized gives only the name and the degree phrase. Both return an empty string when
 * RotateType is neither Absolute nor Delta.
 */
using System.Text;
using Quaratia.DocumentModel.Expressions;
using Localize = Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class RotateWidgetInfo : ActionInfo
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

		public override void RegisterRepeaterScope(UJo.BJY repeaterScope, UJo.BJY loadingRepeaterScope)
		{
			// Only the degree literal takes the repeater scopes, so DegreeLiteral must already be
			// set, and the offset literals are left as they are.
			DegreeLiteral.RepeaterScope = repeaterScope;
			DegreeLiteral.TargetRepeaterScope = loadingRepeaterScope;
		}

		public override string GetText(CF6.oFZ target = null)
		{
			string str = "";

			var rType = RotateType;

			switch (rType)
			{
				case MoveBehavior.Absolute:
					str = string.Format(Localize.GetString("Inter_SentenceRotateDegreesAbsolute"), DegreeLiteral.LiteralTextValue);
					break;
				case MoveBehavior.Delta:
					str = string.Format(Localize.GetString("Inter_SentenceRotateDegreesDelta"), DegreeLiteral.LiteralTextValue);
					break;
				// Any other rotate type returns the empty string at once, skipping easing,
				// direction, anchor and offset.
				default:
					return str;
			}

			if (Easing != AnimationEasing.None)
			{
				// With easing set and Duration 500, a Delta sentence becomes the degree phrase, a
				// space, the easing text, a space and 500; Duration is formatted by string.Format
				// with the current culture.
				str = string.Format("{0} {1} {2}", str, IxConstants.ToIxString(Easing), Duration);
			}

			var rotateDirection = "";
			if (Clockwise) rotateDirection = Localize.GetString("Inter_SentenceRotateClockwise"); else rotateDirection = Localize.GetString("Inter_SentenceRotateCounterClockwise");

			var extras = string.Format(Localize.GetString("Inter_SentenceRotateAnchor"), Anchor);

			extras = extras + (!EmptyOffset ? string.Format(Localize.GetString("Inter_SentenceRotateOffset"), OffsetXLiteral.LiteralTextValue, OffsetYLiteral.LiteralTextValue) : "");

			// Direction and extras are appended with no separator added between them.
			return str + rotateDirection + extras;
		}

		public string GetSentenceHumanized(string name, CF6.oFZ target)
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

			// Unlike GetText, the target is ignored and the sentence uses the To/By degree
			// strings, prefixed by name and a space, with no easing, direction or offset.
			return name + " " + str;
		}

		public override string TypeName => "RotateWidget";

		/// <summary>
		/// Each property setter raises InfoChanged after it stores the value, once per call, even
		/// when the value has not changed.
		/// </summary>
		public double Duration
		{
			get => duration;
			set
			{
				duration = value;
				RaiseInfoChanged();
			}
		}

        public MoveBehavior RotateType
        {
            get => moveType;
            set
            {
                moveType = value;
                RaiseInfoChanged();
            }
        }

        public StringLiteral DegreeLiteral
        {
            get => degLit;
            set
            {
                degLit = value;
                RaiseInfoChanged();
            }
        }

        public bool Clockwise
        {
            get => isClockwise;
            set
            {
                isClockwise = value;
                RaiseInfoChanged();
            }
        }

        public AnimationEasing Easing
        {
            get => easing;
            set
            {
                easing = value;
                RaiseInfoChanged();
            }
        }

        public StringLiteral OffsetXLiteral
        {
	        get => xOffsetLit;
	        set
	        {
		        xOffsetLit = value;
		        RaiseInfoChanged();
	        }
        }

        public StringLiteral OffsetYLiteral
        {
	        get => yOffsetLit;
	        set
	        {
		        yOffsetLit = value;
		        RaiseInfoChanged();
	        }
        }
        
        /// <summary>
        /// True only when each offset is null, empty or equal to IxConstants.DefaultOffsetValue.
        /// For example, X empty and Y at the default gives true, so GetText adds no offset phrase,
        /// while X set to 10 gives false. Both offset literals must be non-null.
        /// </summary>
        private bool EmptyOffset => (OffsetXLiteral.LiteralTextValue == IxConstants.DefaultOffsetValue || string.IsNullOrEmpty(OffsetXLiteral.LiteralTextValue)) && (OffsetYLiteral.LiteralTextValue == IxConstants.DefaultOffsetValue || string.IsNullOrEmpty(OffsetYLiteral.LiteralTextValue));

        public string Anchor
        {
	        get => anchor;
	        set
	        {
		        anchor = value;
		        RaiseInfoChanged();
	        }
        }
	}
}
