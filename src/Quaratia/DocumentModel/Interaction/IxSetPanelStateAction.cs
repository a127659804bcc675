/*
 * Edits a "set panel state" interaction action that keeps one SetPanelStateInfo per element in the
 * inherited PathsInfoMap. CreateInfoForPath builds a new entry: the destination diagram comes from
 * the element's panel, the ease durations come from GetDuration, and the set-state type comes from
 * DefaultSetStateType. The paired getters read fields of the stored info. The setters write those
 * fields and call OnActionChanged, most of them only when the value actually changes. Every
 * per-element accessor indexes PathsInfoMap by element, so it expects an entry for that element to
 * exist already.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Element = global::CF6.oFZ;
using Localizer = global::Quaratia.Localization.Localizer;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxSetPanelStateAction : IxPathInfoMapAction<SetPanelStateInfo>
	{
		public IxSetPanelStateAction(gzw.qzn unitOfWork, Dictionary<string, double> extraInfo)
			: base(unitOfWork, extraInfo)
		{
		}

		public IxSetPanelStateAction(gzw.qzn unitOfWork, Guid startingDiagram)
			: base(unitOfWork, startingDiagram)
		{
		}

		public override string DefaultInfoText
		{
			get { return "None"; }
		}

		protected override IEnumerable<string> SectionNames
		{
			get
			{ 
				// This is an iterator, so the three names are translated again each time the
				// sequence is enumerated, and they always come in this order: set, if, else.
				yield return Localizer.Translate("RPSetPanelStateSheet");
				yield return Localizer.Translate("RPIfPanelStateSheet");
				yield return Localizer.Translate("RPElsePanelStateSheet");
			}
		}

		protected override string GetInfoText(KeyValuePair<Element, SetPanelStateInfo> element)
		{
			// The base info text and the info's own text for the element fill the two slots of the
			// localized "ActionInfo" format.
			return Localizer.Format("IxSetPanelStateAction_ActionInfo", base.GetInfoText(element), element.Value.GetText(element.Key));
		}

		public override string TypeName
		{
			get { return "SetPanelState"; }
		}

		/// <summary>
		/// Applied as the set-state type of every info created by CreateInfoForPath.
		/// </summary>
		SetStateType _DefaultSetStateType;
		/// <summary>
		/// The value is read only inside CreateInfoForPath, so changing it affects entries created
		/// later and leaves existing entries with the type they already hold.
		/// </summary>
		public SetStateType DefaultSetStateType
		{
			get { return _DefaultSetStateType; }
			set { _DefaultSetStateType = value; }
		}

		protected override SetPanelStateInfo CreateInfoForPath(Element element)
		{
			// When d0J3 returns Guid.Empty, no panel lookup is made and the panel stays null.
			DynamicPanel panel = element.d0J3() == Guid.Empty ? null : WidgetListElement(element);
			// A new entry targets the diagram of the panel's state at index 0. Without a panel the
			// target is Guid.Empty.
			Guid diagramId = panel != null ? panel.GetPanelDiagram(0).EmsJ() : Guid.Empty;
			// The duration keys are the same ones SetEaseInDuration and SetEaseOutDuration pass to
			// SetDuration, and 500 is passed as the second argument for both durations.
			return new SetPanelStateInfo(diagramId, Vmsi(),
				GetDuration("IxSetPanelStateAction_SetEaseInDuration_EaseInDuration", 500d),
				GetDuration("IxSetPanelStateAction_SetEaseOutDuration_EaseOutDuration", 500d),
				DefaultSetStateType);
		}
		 
		public override string ModifyDisplayText(Element element, string argument)
		{
			// An element that is in the path set gets its argument wrapped in the
			// "OutputActionDisabled" format. Any other element gets the argument back unchanged.
			if (ContainsPath(element)) return Localizer.Format("IxControlAction_OutputActionDisabled", argument);
			return argument;
		}

		public DynamicPanel WidgetListElement(Element element)
		{
			// The "as" cast makes this return null whenever the resolved object is not a
			// DynamicPanel, and callers check for null before using it.
			return GetActualPath(element).j0JW(null) as DynamicPanel;
		}

		public SetStateType GetSetStateType(Element element)
		{
			// This is the type stored on the entry, which SetDestinationStateGuid forces to
			// Diagram.
			return PathsInfoMap[element].SetStateType;
		}

		public int DestinationStateIndex(Element element)
		{
			var destination = WidgetListElement(element);
			// This looks up the position of the stored diagram id among the panel's state
			// diagrams. The method returns -1 when there is no panel.
			if (destination != null) return destination.GetPanelStateDiagramIndex(PathsInfoMap[element].DiagramId);
			return -1;
		}

		public Guid DestinationStateGuid(Element element)
		{
			return PathsInfoMap[element].DiagramId;
		}

		public Quaratia.Diagram.Interface.PanelState DestinationState(Element element)
		{
			// Returns null when the element is not a DynamicPanel, or when no state of the panel
			// has the stored diagram.
			int index = DestinationStateIndex(element);
			// The panel is resolved a second time here, because DestinationStateIndex does not
			// hand it back.
			if (index >= 0) return WidgetListElement(element).GetPanelState(index);
			return null;
		}

		public StringLiteral StateValueExpression(Element element)
		{
			return PathsInfoMap[element].StateValue;
		}

		public string StateValueRaw(Element element)
		{
			return PathsInfoMap[element].StateValueText;
		}

		public lFX.aFp StateValueScope(Element element)
		{
			// This reads the scope through the StateValue literal, so it needs StateValue to be
			// non-null.
			return PathsInfoMap[element].StateValue.Scope;
		}

		public double EaseInDuration(Element element)
		{
			return PathsInfoMap[element].EnterDuration;
		}

		public FadeEasingType EaseInType(Element element)
		{
			return PathsInfoMap[element].EnterEasing;
		}

		public AnimationEasing EaseInAnimation(Element element)
		{
			return PathsInfoMap[element].EnterAnimation;
		}

		public double EaseOutDuration(Element element)
		{
			return PathsInfoMap[element].ExitDuration;
		}

		public FadeEasingType EaseOutType(Element element)
		{
			return PathsInfoMap[element].ExitEasing;
		}

		public AnimationEasing EaseOutAnimation(Element element)
		{
			return PathsInfoMap[element].ExitAnimation;
		}

		public bool LoopSubPanels(Element element)
		{
			return PathsInfoMap[element].Loop;
		}

		public bool Repeat(Element element)
		{
			return PathsInfoMap[element].Repeat;
		}

		public double RepeatInterval(Element element)
		{
			return PathsInfoMap[element].RepeatInterval;
		}

		public bool RepeatSkipFirst(Element element)
		{
			return PathsInfoMap[element].RepeatSkipFirst;
		}

		public bool ShowWhenSet(Element element)
		{
			return PathsInfoMap[element].ShowWhenSet;
		}

		public bool Compress(Element element)
		{
			return PathsInfoMap[element].Compress;
		}

		public AnimationEasing CompressEasing(Element element)
		{
			return PathsInfoMap[element].CompressEasing;
		}
		
		public double CompressDuration(Element element)
		{
			return PathsInfoMap[element].CompressDuration;
		}

		public bool Vertical(Element element)
		{
			return PathsInfoMap[element].Vertical;
		}

		public CompressDistance CompressDistanceType(Element element)
		{
			return PathsInfoMap[element].CompressDistanceType;
		}

		public lFX.aFp CustomCompressValueScope(Element element)
		{
			// This reads the scope through CustomCompressValue, which must be set before the call.
			return PathsInfoMap[element].CustomCompressValue.Scope;
		}

		public string CustomCompressValueRaw(Element element)
		{
			return PathsInfoMap[element].CustomCompressText;
		}

		public void SetDestinationStateGuid(Element element, Guid value)
		{
			// A new id is stored, and the change raised, only when it differs from the current id.
			if (PathsInfoMap[element].DiagramId != value)
			{
				PathsInfoMap[element].DiagramId = value;					
				OnActionChanged();
			}
			// This runs even when the id is unchanged. For example, if the id changes and the type
			// was not Diagram, one call raises OnActionChanged twice. If neither changes, it
			// raises nothing.
			SetSetStateType(element, SetStateType.Diagram);
		}

		public void SetSetStateType(Element element, SetStateType value)
		{
			if (PathsInfoMap[element].SetStateType == value) return;
			PathsInfoMap[element].SetStateType = value;
			OnActionChanged();
		}

		public void SetStateValueExpression(Element element, string text, lFX.aFp scope)
		{
			// A fresh StringLiteral is built on every call, bound to this action's DataSet and the
			// element's target data set. The change is raised even when the text is the same.
			PathsInfoMap[element].StateValue = new StringLiteral(Vmsi(), text, scope, DataSet, GetTargetDataSet(element));
			OnActionChanged();
		}

		public void SetEaseInDuration(Element element, double value)
		{
			if (PathsInfoMap[element].EnterDuration == value) return;
			PathsInfoMap[element].EnterDuration = value;
			// Passing the value to SetDuration under the same key that CreateInfoForPath reads
			// lets later new entries pick this duration up.
			SetDuration("IxSetPanelStateAction_SetEaseInDuration_EaseInDuration", value);
			OnActionChanged();
		}

		public void SetEaseInType(Element element, FadeEasingType value)
		{
			if (PathsInfoMap[element].EnterEasing != value)
			{
				PathsInfoMap[element].EnterEasing = value;
				OnActionChanged();
			}
		}

		public void SetEaseInAnimation(Element element, AnimationEasing value)
		{
			if (PathsInfoMap[element].EnterAnimation != value)
			{
				PathsInfoMap[element].EnterAnimation = value;
				OnActionChanged();
			}
		}

		public void SetEaseOutDuration(Element element, double value)
		{
			if (PathsInfoMap[element].ExitDuration == value) return;
			PathsInfoMap[element].ExitDuration = value;
			// This mirrors the ease-in setter, using the ease-out key.
			SetDuration("IxSetPanelStateAction_SetEaseOutDuration_EaseOutDuration", value);
			OnActionChanged();
		}

		public void SetEaseOutType(Element element, FadeEasingType value)
		{
			if (PathsInfoMap[element].ExitEasing != value)
			{
				PathsInfoMap[element].ExitEasing = value;
				OnActionChanged();
			}
		}

		public void SetEaseOutAnimation(Element element, AnimationEasing value)
		{
			if (PathsInfoMap[element].ExitAnimation != value)
			{
				PathsInfoMap[element].ExitAnimation = value;
				OnActionChanged();
			}
		}

		public void SetLoopSubPanels(Element element, bool value)
		{
			if (PathsInfoMap[element].Loop == value) return;
			PathsInfoMap[element].Loop = value;
			OnActionChanged();
		}

		public void SetRepeat(Element element, bool value)
		{
			if (PathsInfoMap[element].Repeat == value) return;
			PathsInfoMap[element].Repeat = value;
			OnActionChanged();
		}

		public void SetRepeatInterval(Element element, double value)
		{
			if (PathsInfoMap[element].RepeatInterval == value) return;
			PathsInfoMap[element].RepeatInterval = value;
			OnActionChanged();
		}

		public void SetRepeatSkipFirst(Element element, bool value)
		{
			if (PathsInfoMap[element].RepeatSkipFirst == value) return;
			PathsInfoMap[element].RepeatSkipFirst = value;
			OnActionChanged();
		}

		public void SetShowWhenSet(Element element, bool value)
		{
			if (PathsInfoMap[element].ShowWhenSet == value) return;
			PathsInfoMap[element].ShowWhenSet = value;
			OnActionChanged();
		}

		public void SetCompress(Element element, bool value)
		{
			if (PathsInfoMap[element].Compress == value) return;
			PathsInfoMap[element].Compress = value;
			OnActionChanged();
		}

		public void SetCompressEasing(Element element, AnimationEasing value)
		{
			if (PathsInfoMap[element].CompressEasing == value) return;
			PathsInfoMap[element].CompressEasing = value;
			OnActionChanged();
		}

		/// <summary>
		/// This writes CompressDuration, the field that the CompressDuration getter returns.
		/// </summary>
		public void SetEasingDuration(Element element, double value)
		{
			if (PathsInfoMap[element].CompressDuration == value) return;
			PathsInfoMap[element].CompressDuration = value;
			OnActionChanged();
		}

		public void SetVertical(Element element, bool value)
		{
			if (PathsInfoMap[element].Vertical == value) return;
			PathsInfoMap[element].Vertical = value;
			OnActionChanged();
		}

		public void SetCompressDistanceType(Element element, CompressDistance value)
		{
			// This setter has no equality check, so it raises OnActionChanged even when the value
			// is unchanged.
			PathsInfoMap[element].CompressDistanceType = value;
			OnActionChanged();
		}

		public void SetCustomCompressValue(Element element, string text, lFX.aFp scope)
		{
			// Like SetStateValueExpression, this always builds a new literal and always raises the
			// change.
			PathsInfoMap[element].CustomCompressValue = new StringLiteral(Vmsi(), text, scope, DataSet, GetTargetDataSet(element));
			OnActionChanged();
		}

		public override Quaratia.Platform.Containers SpecialSelectable
		{
			// This reports DynamicPanel as the container kind for this action's special selection.
			get { return Quaratia.Platform.Containers.DynamicPanel; }
		}
	}
}
