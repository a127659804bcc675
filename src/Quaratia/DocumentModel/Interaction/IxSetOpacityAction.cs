/*
 * Configures an interaction that changes a widget's opacity, and keeps one SetOpacityInfo per
 * widget path in the inherited PathsInfoMap. Each info holds the opacity as a string literal,
 * along with an easing and a duration. Its setters call RaiseInfoChanged only when the new value
 * differs, and the action's Set methods write through those setters. A new path's info takes the
 * target's current opacity scaled by 100, a duration from GetDuration, and the easing None.
 * Display text shows the opacity text, and once an easing is chosen it also names the easing and
 * the duration.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using System.Collections.Generic;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxSetOpacityAction : IxPathInfoMapAction<SetOpacityInfo>
	{
		public IxSetOpacityAction(gzw.qzn p, Dictionary<string, double> d) : base(p, d) { }
		public IxSetOpacityAction(gzw.qzn p, System.Guid g) : base(p, g) { }

		static readonly string kInfoText = Resources.Actions.IxSetOpacityAction.DefaultInfoText;
		public override string DefaultInfoText
		{
			get { return kInfoText; }
		}

		protected override IEnumerable<string> SectionNames
		{
			get
			{
				yield return Resources.Categories.ANames.AppearanceCategory;
			}
		}

		protected override string GetInfoText(KeyValuePair<WidgetPath, SetOpacityInfo> widgetInfo)
		{
			// Adds the info's text after the base class's text for the path, with a colon between
			// them.
			return base.GetInfoText(widgetInfo) + ": " + widgetInfo.Value.GetText();
		}

		public override string TypeName
		{
			get { return "SetOpacity"; }
		}

		protected override SetOpacityInfo CreateInfoForPath(WidgetPath path)
		{
			// A path that resolves to no single widget has nothing to read, so the starting opacity
			// falls back to 0.
			YJv.oJ2 target = ResolveTarget(path);
			double curStyle = target == null ? 0.0 : target.Opacity;
			// Style opacity is scaled by 100, so a style value of 0.5 becomes 50; the duration
			// default is 500 unless GetDuration returns another value.
			return new SetOpacityInfo(Vmsi(), curStyle * 100, GetDuration(TypeName, 500.0));
		}
				
		public string GetOpacity(WidgetPath path)
		{
			return PathsInfoMap[path].OpacityText;
		}

		public StringLiteral GetStringLiteral(WidgetPath path)
		{
			return PathsInfoMap[path].Opacity;
		}

		public lFX.aFp GetOpacityExpressionScope(WidgetPath path)
		{
			return PathsInfoMap[path].Opacity.Scope;
		}

		public AnimationEasing GetEasing(WidgetPath path)
		{
			return PathsInfoMap[path].Easing;
		}

		public double GetOpacityDuration(WidgetPath path)
		{
			return PathsInfoMap[path].Duration;
		}

		/// <summary>
		/// Note: This method only sets the path's info. Not IsEnable.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="opacity"></param>
		/// <param name="expressionScope"></param>
		public void SetOpacity(WidgetPath path, string opacity, lFX.aFp expressionScope)
		{
			// Builds a new literal from the text, the scope, this action's DataSet and the path's
			// target data set, and passes it to the info's Opacity setter, which raises the
			// change.
			PathsInfoMap[path].Opacity = new StringLiteral(Vmsi(), opacity, expressionScope, DataSet, GetTargetDataSet(path));
		}

		public void SetEasing(WidgetPath path, AnimationEasing easing)
		{
			PathsInfoMap[path].Easing = easing;
		}

		public void SetOpacityDuration(WidgetPath path, double duration)
		{
			PathsInfoMap[path].Duration = duration;
		}

		public override Quaratia.Platform.Containers SpecialSelectable { get { return Quaratia.Platform.Containers.NotMaster; } }
	}

	public class SetOpacityInfo : ActionInfo
	{
		double duration;
		AnimationEasing easing;
		StringLiteral opacityLiteral;

		public SetOpacityInfo(gzw.qzn p, double opacity, double duration) : base(p)
		{
			this.duration = duration;
			this.easing = AnimationEasing.None;
			// Stores the starting opacity as text with no expression scope; under ToString, 50.0
			// becomes "50".
			this.opacityLiteral = new StringLiteral(Vmsi(), opacity.ToString(), (lFX.aFp)null);
		}
		
		public SetOpacityInfo(gzw.qzn p, System.Guid g) : base(p, g) {}

		public override string GetText(WidgetPath path = null)
		{
			string s = OpacityText;
			// Null literal text is shown as an empty string before any formatting.
			if (s == null)
			{
				s = "";
			}
			if (Easing != AnimationEasing.None)
			{
				// Only a chosen easing adds the easing name and the duration; with None, an
				// opacity of "50" is shown as just "50".
				s = string.Format(Resources.Actions.IxSetOpacityAction.KeywordFormat, s, IxConstants.ToIxString(Easing), Duration);
			}
			return s;
		}

		public override string GetInfoText(string key, WidgetPath widgetPath)
		{
			// Uses only the opacity text and leaves out easing and duration.
			return key + ": " + string.Format(Resources.Actions.IxSetOpacityAction.Opacity, OpacityText);
		}

		public override string TypeName
		{
			get { return "SetOpacity"; }
		}

		public double Duration
		{
			get { return duration; }
			set
			{
				// Equal values raise nothing, so setting the same duration twice notifies
				// listeners only once.
				if (Duration != value)
				{
					duration = value;
					RaiseInfoChanged();
				}
			}
		}

		public AnimationEasing Easing
		{
			get { return easing; }
			set
			{
				if (Easing != value)
				{
					easing = value;
					RaiseInfoChanged();
				}
			}
		}

		public StringLiteral Opacity
		{
			get { return opacityLiteral; }
			set
			{
				// Only a value that differs from the stored literal under != calls
				// RaiseInfoChanged.
				if (opacityLiteral != value)
				{
					opacityLiteral = value;
					RaiseInfoChanged();
				}
			}
		}

		public string OpacityText
		{
			// Dereferences Opacity with no null check, so GetText, GetInfoText and the action's
			// GetOpacity all need a literal to be in place.
			get { return Opacity.LiteralTextValue; }
		}
	}
}
