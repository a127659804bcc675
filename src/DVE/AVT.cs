using Theme = global::Quaratia.RP.Core.Theme;
namespace DVE
{
	using System;
	using Quaratia.Platform;
	using PaintEventArgs = global::N7s.v7P;

	/// <summary>
	/// Header strip that paints a separator line, then the popup header with a down indicator.
	/// </summary>
	public class AVT : Control
	{
		private string _text;
		private bool _popupRequiresHoverState;
		private bool _hoverState;
		private bool _hasReportError;
		private Guid _id;

		public override string Text
		{
			get => _text;
			set {
				// Repaints only when the value actually changes.
				if (_text != value) {
					_text = value; Invalidate(false, false);
				}
			}
		}
		public bool PopupRequiresHoverState
		{
			get => _popupRequiresHoverState;
			set {
				if (_popupRequiresHoverState != value) {
					_popupRequiresHoverState = value; Invalidate(false, false);
				}
			}
		}
		public bool HasReportsError
		{
			get => _hoverState;
			set {
				// Setting this does not repaint; the change shows on the next paint, such as the
				// one a mouse move triggers.
				_hoverState = value;
			}
		}
		public AttributedString AttributedString
		{
			get {
				// StringSplitOptions.None keeps empty entries, so a leading space gives an empty
				// bold first word. Text must not be null here, because this getter has no fallback
				// like the one in OnPaint.
				var words = Text.Split(new[] { " " }, StringSplitOptions.None);
				var firstAttribs = new TextRun(ArrayHelper.First<string>(words), null) {
					Typeface = Theme.Current.Font.Bold.Typeface,
					Size = Theme.Current.FontSize,
					Color = Theme.Current.MediumTextColor
				};
				var spaceAttribs = new TextRun(" ", null) {
					Typeface = Theme.Current.Font.Typeface,
					Size = Theme.Current.FontSize,
					Color = Theme.Current.MediumTextColor
				};
				var restAttribs = new TextRun(ArrayHelper.Remainder<string>(words), null) {
					Typeface = Theme.Current.Font.Typeface,
					Size = Theme.Current.FontSize,
					Color = Theme.Current.MediumTextColor
				};

				return AttributedString.Concat(new AttributedRun[] { firstAttribs, spaceAttribs, restAttribs });
			}
		}
		public bool LogInStateRequired
		{
			get => _hasReportError;
			set {
				_hasReportError = value;
			}
		}
		public Guid RelatedMasterId
		{
			get => _id;
			set {
				_id = value;
			}
		}

		protected override void OnMouseMove(EventArgs e)
		{
			// Repaints on every mouse move so the header keeps up with the pointer.
			Invalidate(false, false);
			base.OnMouseMove(e);
		}
		public override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Moves the bounds up by 2 before the separator is drawn.
			var indicatorRect = GetBounds() - new Vector(0d, 2d);

			// LogInStateRequired chooses a snapped line in the popup border color instead of a
			// 1-unit pen line in the primary border color.
			if (LogInStateRequired) {
				e.OqSN().FFQD(Theme.Current.PopupBorderColor.mnQn(),
					indicatorRect.X + Theme.Spacing, indicatorRect.Y + 1d,
					indicatorRect.Right - Theme.Spacing, indicatorRect.Y);
			} else {
				e.OqSN().dF52(Theme.Current.PrimaryBorderColor.cnQc(1d),
					indicatorRect.X + Theme.Spacing, indicatorRect.Y,
					indicatorRect.Right - Theme.Spacing, indicatorRect.Y);
			}

			var state = ControlStates.Get(this);
			global::hOX.TOf.Current.qqaY(
				e.OqSN(), Text ?? "", GetBounds(),
				!PopupRequiresHoverState, HeaderControlIndicatorType.down,
				RenderContext.Current().Scale, RenderContext.Current().TextOptions, Theme.Current.MediumTextColor.mnQn(), null, state,
				HasReportsError ? AttributedString : null);
		}

		public override string ToString()
			=> $"Text = {Text} Enabled = {PopupRequiresHoverState}";
	}
}
