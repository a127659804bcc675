using WidgetPath = global::CF6.oFZ;
// Half of IxScrollToWidgetAction: the members on the display text of a C widget path
// (CF6.oFZ.C0Jv, build B's k9T.Jgc0), the broken-path test oFZ.IsBroken, and the
// reference-validation hook (ValidateReferences) of build C's IxAction.
namespace Quaratia.DocumentModel.Interaction
{
	using Quaratia.DocumentModel.Expressions;
	using Quaratia.Localization;
	using Quaratia.Platform;
	using System;

	public partial class IxScrollToWidgetAction
	{
		protected override void ValidateReferences()
		{
			// A broken path is dropped so the action never points at a widget that no longer
			// resolves; the text then falls back to the chosen-widget placeholder.
			if (this._targetWidgetPath != null && this._targetWidgetPath.IsBroken())
			{
				this._targetWidgetPath = null;
			}
			base.ValidateReferences();
		}

		public string ScrollToWidgetText
		{
			get
			{
				if (this._targetWidgetPath == null)
				{
					return Localizer.Translate("IxScrollToWidget_ChosenWidget");
				}
				string text = "";
				string stringValue = this._targetWidgetPath.C0Jv();
				// While the path still shows the select-widget prompt, no direction or animation
				// text is added, so the placeholder is shown instead.
				if (stringValue != Localizer.Translate("IxScrollToWidget_SelectWidget"))
				{
					text = string.Concat(new string[] { stringValue, " ", this.GetDirectionText(), " ", this.GetAnimationText() });
				}
				if (text.Length <= 0)
				{
					return Localizer.Translate("IxScrollToWidget_ChosenWidget");
				}
				return text;
			}
		}

		private string GetAnimationText()
		{
			// With no easing the animation part is empty, leaving a trailing space in
			// ScrollToWidgetText.
			if (this._easing == AnimationEasing.None)
			{
				return "";
			}
			// Duration uses the current culture, e.g. 500.0 gives "500ms".
			return this._easing.ToIxString() + " " + this._duration.ToString() + "ms";
		}

		public override string EditorText
		{
			get
			{
				return Localizer.TranslateFormat("IxScrollToWidget_EditorText", this.ScrollToWidgetText);
			}
		}

		private string GetDirectionText()
		{
			Orientation orientation = this._direction;
			if (orientation == Orientation.Vertical)
			{
				return Localizer.Translate("Generic_Vertically");
			}
			if (orientation == Orientation.Horizontal)
			{
				return Localizer.Translate("Generic_Horizontally");
			}
			// Any orientation other than the two single axes counts as both.
			return Localizer.Translate("Generic_VerticallyAndHorizontally");
		}

		public override ValueTuple<string, string, string> GetDisplayInfo(Guid id)
		{
			WidgetPath targetWidgetPath = this.TargetWidgetPath;
			if (targetWidgetPath != null)
			{
				string stringValue = targetWidgetPath.C0Jv();
				// An empty path string falls through to the default display info.
				if (!string.IsNullOrEmpty(stringValue))
				{
					return new ValueTuple<string, string, string>("[[ " + stringValue + "]] " + this.GetDirectionText(), this.GetAnimationText(), this.Description);
				}
			}
			return this.DefaultDisplayInfo;
		}
	}
}
