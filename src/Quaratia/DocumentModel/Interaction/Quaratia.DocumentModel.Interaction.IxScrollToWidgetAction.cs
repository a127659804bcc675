using WidgetPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
	using Quaratia;
	using Quaratia.DocumentModel.Document;
	using Quaratia.DocumentModel.Expressions;
	using Quaratia.Platform;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Action that scrolls the prototype to a chosen widget; defaults to vertical scrolling over
	/// 500 ms.
	/// </summary>
	public class IxScrollToWidgetAction : IxAction
	{
		private Orientation _direction;
		private double _duration;
		private AnimationEasing _easing;
		private WidgetPath _targetWidgetPath;

		protected override IEnumerable<string> Filter
		{
			get
			{
				// TargetWidgetPath is added to the base filter set; Union drops it if the base set
				// already holds it.
				return IxAction.DefaultFilter.Union(new string[] { "TargetWidgetPath" });
			}
		}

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

		public IxScrollToWidgetAction(DocumentInteractionModel model)
			: base(model)
		{
			this._direction = Orientation.Vertical;
			this._duration = 500.0;
		}

		public IxScrollToWidgetAction(DocumentInteractionModel model, Guid id)
			: base(model, id)
		{
			this._direction = Orientation.Vertical;
			this._duration = 500.0;
		}

		public WidgetPath TargetWidgetPath
		{
			get
			{
				return this._targetWidgetPath;
			}
			set
			{
				if (this._targetWidgetPath != value)
				{
					this._targetWidgetPath = value;
					this.NotifyChanged();
				}
			}
		}

		public Orientation Direction
		{
			get
			{
				return this._direction;
			}
			set
			{
				if (this.Direction != value)
				{
					this._direction = value;
					this.NotifyChanged();
				}
			}
		}

		public double Duration
		{
			get
			{
				return this._duration;
			}
			set
			{
				// Unlike Direction and TargetWidgetPath, this setter notifies even when the value
				// is unchanged.
				this._duration = value;
				this.NotifyChanged();
			}
		}

		public AnimationEasing Easing
		{
			get
			{
				return this._easing;
			}
			set
			{
				this._easing = value;
				this.NotifyChanged();
			}
		}

		public string ScrollToWidgetText
		{
			get
			{
				if (this._targetWidgetPath == null)
				{
					return LocalizedStrings.Instance.IxScrollToWidget_ChosenWidget;
				}
				string text = "";
				string stringValue = this._targetWidgetPath.C0Jv();
				// While the path still shows the select-widget prompt, no direction or animation
				// text is added, so the placeholder is shown instead.
				if (stringValue != LocalizedStrings.Instance.IxScrollToWidget_SelectWidget)
				{
					text = string.Concat(new string[] { stringValue, " ", this.GetDirectionText(), " ", this.GetAnimationText() });
				}
				if (text.Length <= 0)
				{
					return LocalizedStrings.Instance.IxScrollToWidget_ChosenWidget;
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
			return this._easing.ToLocalizedString() + " " + this._duration.ToString() + "ms";
		}

		public override string EditorText
		{
			get
			{
				return LocalizedStrings.Instance.IxScrollToWidget_EditorText.Format(new string[] { this.ScrollToWidgetText });
			}
		}

		public override string TypeName
		{
			get
			{
				return "ScrollToWidget";
			}
		}

		private string GetDirectionText()
		{
			Orientation orientation = this._direction;
			if (orientation == Orientation.Vertical)
			{
				return LocalizedStrings.Instance.Generic_Vertically;
			}
			if (orientation == Orientation.Horizontal)
			{
				return LocalizedStrings.Instance.Generic_Horizontally;
			}
			// Any orientation other than the two single axes counts as both.
			return LocalizedStrings.Instance.Generic_VerticallyAndHorizontally;
		}

		public override ValueTuple<string, string, string> GetDisplayInfo(Guid id)
		{
			WidgetPath targetWidgetPath = this.TargetWidgetPath;
			if (targetWidgetPath != null)
			{
				string stringValue = targetWidgetPath.C0Jv();
				// An empty path string falls through to the default display info.
				if (EStringUtils.HasChars(stringValue))
				{
					return new ValueTuple<string, string, string>("[[ " + stringValue + "]] " + this.GetDirectionText(), this.GetAnimationText(), this.Description);
				}
			}
			return this.DefaultDisplayInfo;
		}

		public override WidgetPath GetTargetReference(Guid id)
		{
			return this.TargetWidgetPath;
		}

		public override Containers SpecialSelectable
		{
			get
			{
				// Any container may be picked as the target except templates.
				return Containers.All.WithTemplates(false);
			}
		}
	}
}
