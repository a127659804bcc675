/*
 * Configures an animated size change for widgets, keeping one SetWidgetSizeInfo per repeater with
 * width and height as string literals plus anchor, easing and duration. Getters and setters all go
 * through the inherited Infos map, and each setter calls NotifyChanged after writing.
 * GetDefaultInfo seeds new entries from the current size. The duration last set through
 * SetDuration is saved under TypeName, so later defaults reuse it.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Size = global::Geometry.Size2D;

namespace Quaratia.DocumentModel.Interaction;

public class IxSetWidgetSizeAction : IxPathInfoMapAction<SetWidgetSizeInfo>
{
	/// <summary>
	/// Property names returned through Filter, built once in the static constructor.
	/// </summary>
	private static readonly string[] filters;

	private static readonly string defaultInfoText;

	protected override IEnumerable<string> Filter => filters;

	public IxSetWidgetSizeAction(WidgetEventSection section, Dictionary<string, double> pathLength)
		: base(section, pathLength)
	{
	}

	public IxSetWidgetSizeAction(WidgetEventSection section, Guid actionId)
		: base(section, actionId)
	{
	}

	public override string DefaultInfoText => defaultInfoText;

	protected override IEnumerable<string> SectionNames
	{
		get
		{
			yield return "Size Info";
		}
	}

	protected override string MakeActionDescription(KeyValuePair<Repeater, SetWidgetSizeInfo> pair)
	{
		return pair.Key.GetFullyQualifiedNameForActionDescriptionChain() + " " + pair.Value.GetActionDescription();
	}

	public override string TypeName => "SetWidgetSize";

	/// <summary>
	/// Chooses the starting size in three steps. A global repeater gets zero width, height and
	/// duration. Otherwise the event's default data widget supplies its size. Failing that, the
	/// items size of ThisObject's repeater is used. For example, a 120 by 40 default widget gives
	/// width 120 and height 40, with the duration from GetLastDuration, which receives 500.0 as its
	/// second argument.
	/// </summary>
	protected override SetWidgetSizeInfo GetDefaultInfo(Repeater repeater)
	{
		if (repeater.IsGlobalRepeater())
		{
			return new SetWidgetSizeInfo(GetActionRepeater(), 0.0, 0.0, 0.0);
		}
		IDataWidget dataWidget = GetRepeaterFromEvent(repeater).GetDefaultDataWidget(null);
		if (dataWidget != null)
		{
			Size size = dataWidget.Size;
			return new SetWidgetSizeInfo(GetActionRepeater(), size.Width, size.Height, GetLastDuration(TypeName, 500.0));
		}
		Objects.Repeater itemRepeater = ThisObject.RetrieveDI().Repeater;
		return new SetWidgetSizeInfo(GetActionRepeater(), itemRepeater.ItemsWidth, itemRepeater.ItemsHeight, GetLastDuration(TypeName, 500.0));
	}

	public StringLiteral GetWidth(Repeater repeater)
	{
		return Infos[repeater].Width;
	}

	public string GetWidthText(Repeater repeater)
	{
		return Infos[repeater].WidthText;
	}

	/// <summary>
	/// Reads the scope off the stored Width literal, so it reflects the scope that literal was
	/// created with.
	/// </summary>
	public Scope GetWidthScope(Repeater repeater)
	{
		return Infos[repeater].Width.Scope;
	}

	public StringLiteral GetHeight(Repeater repeater)
	{
		return Infos[repeater].Height;
	}

	public string GetHeightText(Repeater repeater)
	{
		return Infos[repeater].HeightText;
	}

	public Scope GetHeightScope(Repeater repeater)
	{
		return Infos[repeater].Height.Scope;
	}

	public string GetAnchor(Repeater repeater)
	{
		return Infos[repeater].Anchor;
	}

	public AnimationEasing GetEasing(Repeater repeater)
	{
		return Infos[repeater].Easing;
	}

	public double GetDuration(Repeater repeater)
	{
		return Infos[repeater].Duration;
	}

	public void SetWidth(Repeater repeater, string valueText, Scope scope)
	{
		// Width is replaced by a new literal bound to the action's repeater, the data set and this
		// repeater's scope, rather than edited in place.
		Infos[repeater].Width = new StringLiteral(GetActionRepeater(), valueText, scope, base.DataSet, GetRepeaterScope(repeater));
		NotifyChanged();
	}

	public void SetHeight(Repeater repeater, string valueText, Scope scope)
	{
		Infos[repeater].Height = new StringLiteral(GetActionRepeater(), valueText, scope, base.DataSet, GetRepeaterScope(repeater));
		NotifyChanged();
	}

	public void SetAnchor(Repeater repeater, string anchor)
	{
		Infos[repeater].Anchor = anchor;
		NotifyChanged();
	}

	public void SetEasing(Repeater repeater, AnimationEasing easing)
	{
		Infos[repeater].Easing = easing;
		NotifyChanged();
	}

	public void SetDuration(Repeater repeater, double value)
	{
		// Saving before storing makes this value the duration GetDefaultInfo offers for the next
		// non-global entry of this action type.
		SaveLastDuration(TypeName, value);
		Infos[repeater].Duration = value;
		NotifyChanged();
	}

	protected override string ToReferences(CaseValue input)
	{
		if (input < CaseValue.SpecificValueCasesThreshold)
		{
			return Strings.ActionToReferencesFormat_Item;
		}
		return Strings.ActionToReferencesFormat_Items;
	}

	protected override string ToLocalReferences(CaseValue input)
	{
		if (input < CaseValue.SpecificValueCasesThreshold)
		{
			return Strings.ActionToReferencesFormat_Item;
		}
		return Strings.ActionToReferencesFormat_Items_LowerCase;
	}

	public override SpecialWidgets SpecialWidgets
	{
		get
		{
			// ThisItem is offered only when a this-object exists and RetrieveDI on it returns a
			// value; otherwise no special widgets are reported.
			if (ThisObject == null || ThisObject.RetrieveDI() == null)
			{
				return SpecialWidgets.None;
			}
			return SpecialWidgets.ThisItem;
		}
	}

	public override Quaratia.Platform.Containers SpecialSelectable => Quaratia.Platform.Containers.DynamicPanel.Select(selected: true);

	static IxSetWidgetSizeAction()
	{
		filters = new string[13]
		{
			"ixDiagramMove", "ixResizeX", "ixResizeY", "ixFlip", "ixRotationDegree", "ixRotationDegree", "ixSize", "ixSetSize", "ixSetSizeElement", "ixWidth",
			"ixHeight", "ixHorizontalScroll", "ixVerticalScroll"
		};
		defaultInfoText = Strings.DefaultInfoText_SetWidgetVariableSize;
	}
}
