/*
 * Edits a rotate-widget interaction action that keeps one RotateWidgetInfo per target in the
 * inherited PathInfoMap. Each Get and Set method indexes PathInfoMap by the target and reads or
 * writes one field of that entry, so the target must already have an entry. New entries come from
 * CreateEmptyPathInfo and start with the duration that SetDuration last stored under TypeName.
 * Sentences are built by putting the target's labeled name in front of the entry's own sentence.
 */
using Quaratia.Platform;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction
{
	public class IxRotateWidgetAction : IxPathInfoMapAction<RotateWidgetInfo>
	{
		public IxRotateWidgetAction(AxPage page, Dictionary<string, double> dataSet) : base(page, dataSet) { }

		public IxRotateWidgetAction(AxPage page, System.Guid id) : base(page, id) { }

		protected override IEnumerable<string> Filter => new[] { "targetType", "isWidget", "repeaterScope", "targetRepeaterScope", ParamNames.Path };

		public override string DefaultInfoText => Localize.GetString("Action_RotateWidget");

		protected override IEnumerable<string> SectionNames
		{
			get { yield return Localize.GetString("Inter_RotateWidgetPath"); }
		}

		/// <summary>
		/// Produces the labeled name, a space, then the sentence from RotateWidgetInfo.GetSentence
		/// called without a target.
		/// </summary>
		protected override string GetSentence(System.Collections.Generic.KeyValuePair<IdWithRepeaterInfo,RotateWidgetInfo> kvp)
		{
			return kvp.Key.LabeledName + " " + kvp.Value.GetSentence();
		}

		public override string TypeName => "RotateWidget";
		
		/// <summary>
		/// The target argument is not used. Every new entry gets the duration remembered under
		/// TypeName, with 500 passed to GetStringValue as the fallback. All other settings are the
		/// defaults set by that RotateWidgetInfo constructor.
		/// </summary>
		protected override RotateWidgetInfo CreateEmptyPathInfo(IdWithRepeaterInfo target)
		{
			return new RotateWidgetInfo(Page, GetStringValue(TypeName, 500d));
		}

		public override Quaratia.Platform.Containers SpecialSelectable => Quaratia.Platform.Containers.DynamicPanel;

		public StringLiteral GetDegreeLiteral(IdWithRepeaterInfo target) => PathInfoMap[target].DegreeLiteral;

		public double GetDuration(IdWithRepeaterInfo target) => PathInfoMap[target].Duration;

		public MoveBehavior GetRotateType(IdWithRepeaterInfo target) => PathInfoMap[target].RotateType;

		public bool GetClockwise(IdWithRepeaterInfo target) => PathInfoMap[target].Clockwise;

		public AnimationEasing GetEasing(IdWithRepeaterInfo target) => PathInfoMap[target].Easing;

		public StringLiteral GetOffsetXLiteral(IdWithRepeaterInfo target) => PathInfoMap[target].OffsetXLiteral;

		public StringLiteral GetOffsetYLiteral(IdWithRepeaterInfo target) => PathInfoMap[target].OffsetYLiteral;

		public string GetAnchor(IdWithRepeaterInfo target) => PathInfoMap[target].Anchor;

		/// <summary>
		/// The degree literal is built with DataSet and the target's repeater scope, unlike the
		/// offset literals below, which get null for both.
		/// </summary>
		public void SetDegrees(IdWithRepeaterInfo target, string textValue, DynVariableResolver resolver) => PathInfoMap[target].DegreeLiteral = new StringLiteral(Page, textValue, resolver, DataSet, GetTargetRepeaterScope(target));

		/// <summary>
		/// Writes the duration under TypeName before updating the entry, so the next
		/// CreateEmptyPathInfo call starts from this value.
		/// </summary>
		public void SetDuration(IdWithRepeaterInfo target, double value)
		{
			SetStringValue(TypeName, value);

			PathInfoMap[target].Duration = value;
		}

		public void SetRotateType(IdWithRepeaterInfo target, MoveBehavior value) => PathInfoMap[target].RotateType = value;

		public void SetClockwise(IdWithRepeaterInfo target, bool value) => PathInfoMap[target].Clockwise = value;

		public void SetEasing(IdWithRepeaterInfo target, AnimationEasing value) => PathInfoMap[target].Easing = value;

		public void SetOffsetX(IdWithRepeaterInfo target, string textValue, DynVariableResolver resolver) => PathInfoMap[target].OffsetXLiteral = new StringLiteral(Page, textValue, resolver, null, null);

		public void SetOffsetY(IdWithRepeaterInfo target, string textValue, DynVariableResolver resolver) => PathInfoMap[target].OffsetYLiteral = new StringLiteral(Page, textValue, resolver, null, null);

		public void SetAnchor(IdWithRepeaterInfo target, string value) => PathInfoMap[target].Anchor = value;
	}
}
