/*
 * Edits a rotate action whose settings are kept as one RotateWidgetInfo per widget path in
 * PathsInfoMap. CreateInfoForPath makes each new entry. It starts the entry's duration from the
 * value GetDuration gives for TypeName, with 500 passed alongside. The per-target getters and
 * setters then read and write that entry. The info text for each entry is the path key's text
 * followed by the entry's own sentence.
 */
using Quaratia.Platform;
using System.Collections.Generic;
using WidgetPath = global::CF6.oFZ;
using Localizer = Quaratia.Localization.Localizer;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction
{
	/// <summary>
	/// One RotateWidgetInfo is kept per target, and the getters and setters below index PathsInfoMap
	/// directly, so a target that has no entry throws instead of being added.
	/// </summary>
	public class IxRotateWidgetAction : IxPathInfoMapAction<RotateWidgetInfo>
	{
		public IxRotateWidgetAction(gzw.qzn page, Dictionary<string, double> dataSet) : base(page, dataSet) { }

		public IxRotateWidgetAction(gzw.qzn page, System.Guid id) : base(page, id) { }

		protected override IEnumerable<string> Filter => new[] { "targetType", "isWidget", "repeaterScope", "targetRepeaterScope", ParamNames.Path };

		public override string DefaultInfoText => Localizer.GetString("Action_RotateWidget");

		protected override IEnumerable<string> SectionNames
		{
			get { yield return Localizer.GetString("Inter_RotateWidgetPath"); }
		}

		protected override string GetInfoText(System.Collections.Generic.KeyValuePair<WidgetPath,RotateWidgetInfo> kvp)
		{
			// The key text and the sentence are joined by one space; GetText is called without a
			// target, so its target parameter is null.
			return kvp.Key.C0Jv() + " " + kvp.Value.GetText();
		}

		public override string TypeName => "RotateWidget";
		
		protected override RotateWidgetInfo CreateInfoForPath(WidgetPath target)
		{
			// The target is not read here, so every new entry gets the same starting duration, and
			// SetDuration changes what later entries start from.
			return new RotateWidgetInfo(Vmsi(), GetDuration(TypeName, 500d));
		}

		public override Quaratia.Platform.Containers SpecialSelectable => Quaratia.Platform.Containers.DynamicPanel;

		public StringLiteral GetDegreeLiteral(WidgetPath target) => PathsInfoMap[target].DegreeLiteral;

		public double GetDuration(WidgetPath target) => PathsInfoMap[target].Duration;

		public MoveBehavior GetRotateType(WidgetPath target) => PathsInfoMap[target].RotateType;

		public bool GetClockwise(WidgetPath target) => PathsInfoMap[target].Clockwise;

		public AnimationEasing GetEasing(WidgetPath target) => PathsInfoMap[target].Easing;

		public StringLiteral GetOffsetXLiteral(WidgetPath target) => PathsInfoMap[target].OffsetXLiteral;

		public StringLiteral GetOffsetYLiteral(WidgetPath target) => PathsInfoMap[target].OffsetYLiteral;

		public string GetAnchor(WidgetPath target) => PathsInfoMap[target].Anchor;

		/// <summary>
		/// Each call replaces the literal with a new one, which raises the entry's InfoChanged
		/// once; degrees are built with the action's DataSet and the target's data set, unlike the
		/// offsets below.
		/// </summary>
		public void SetDegrees(WidgetPath target, string textValue, lFX.aFp resolver) => PathsInfoMap[target].DegreeLiteral = new StringLiteral(Vmsi(), textValue, resolver, DataSet, GetTargetDataSet(target));

		/// <summary>
		/// The duration is saved under TypeName before it goes on the target, so the next
		/// CreateInfoForPath starts from this value.
		/// </summary>
		public void SetDuration(WidgetPath target, double value)
		{
			SetDuration(TypeName, value);

			PathsInfoMap[target].Duration = value;
		}

		public void SetRotateType(WidgetPath target, MoveBehavior value) => PathsInfoMap[target].RotateType = value;

		public void SetClockwise(WidgetPath target, bool value) => PathsInfoMap[target].Clockwise = value;

		public void SetEasing(WidgetPath target, AnimationEasing value) => PathsInfoMap[target].Easing = value;

		/// <summary>
		/// Offset literals get null for both data sets, so unlike degrees they are built without
		/// the action's or the target's data.
		/// </summary>
		public void SetOffsetX(WidgetPath target, string textValue, lFX.aFp resolver) => PathsInfoMap[target].OffsetXLiteral = new StringLiteral(Vmsi(), textValue, resolver, null, null);

		public void SetOffsetY(WidgetPath target, string textValue, lFX.aFp resolver) => PathsInfoMap[target].OffsetYLiteral = new StringLiteral(Vmsi(), textValue, resolver, null, null);

		public void SetAnchor(WidgetPath target, string value) => PathsInfoMap[target].Anchor = value;
	}
}
