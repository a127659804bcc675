using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction;

/// <summary>
/// Interaction action that moves each targeted repeater to a page, either a typed value or a page
/// kind chosen through SetPageType.
/// </summary>
public partial class IxSetRepeaterToPageAction : IxRepeaterAction<SetRepeaterToPageInfo>
{
	private static readonly string defaultInfoText;

	/// <summary>
	/// No element filters apply when this action is edited.
	/// </summary>
	protected override IEnumerable<string> Filter => new string[0];

	public IxSetRepeaterToPageAction(gzw.qzn section)
		: base(section, null)
	{
	}

	public IxSetRepeaterToPageAction(gzw.qzn section, Guid actionId)
		: base(section, actionId)
	{
	}

	/// <summary>
	/// Changing the page changes which items show, so the repeater must be redrawn.
	/// </summary>
	public override bool CausesRepeaterRefresh => true;

	public override string DefaultInfoText => defaultInfoText;

	protected override IEnumerable<string> SectionNames
	{
		get
		{
			yield return "Repeater";
		}
	}

	protected override string GetInfoText(KeyValuePair<CF6.oFZ, SetRepeaterToPageInfo> pair)
	{
		// The repeater's qualified name and the page text fill the format in that order.
		return string.Format(Strings.ActionDescriptionFormat_SetRepeaterToPageInfo, pair.Key.C0Jv(), pair.Value.GetText(null));
	}

	public override string TypeName => "SetRepeaterToPage";

	public override string ModifyDisplayText(CF6.oFZ repeater, string section)
	{
		// Items of this repeater get their own group, named from the section.
		if (IsThisItemSection(repeater))
		{
			return string.Format(Strings.GroupFormat_ThisItem, section);
		}
		return section;
	}

	/// <summary>
	/// Whether the path is the "this" placeholder (f0Jl, which GetActualPath resolves to this
	/// action's object) while that object sits in a repeater item: the case IxSetWidgetSizeAction
	/// offers as SpecialWidgets.ThisItem.
	/// </summary>
	private bool IsThisItemSection(CF6.oFZ repeater)
	{
		return repeater.f0Jl() && ThisObject?.v0TC() != null;
	}

	protected override SetRepeaterToPageInfo CreateInfoForPath(CF6.oFZ repeater)
	{
		// Every repeater starts from the same default, so the repeater argument is not read.
		return new SetRepeaterToPageInfo(Vmsi());
	}

	public void SetPageType(CF6.oFZ repeater, SetPageType value)
	{
		// Every setter below throws if the repeater has no entry in PathsInfoMap, and notifies only after
		// the change is stored.
		PathsInfoMap[repeater].SetPageType = value;
		OnActionChanged();
	}

	public void SetPageValue(CF6.oFZ repeater, string valueText, lFX.aFp scope)
	{
		// The literal is rebuilt with the action's data set and the repeater's scope, so it
		// resolves against the current context.
		PathsInfoMap[repeater].PageValue = new StringLiteral(Vmsi(), valueText, scope, base.DataSet, GetTargetDataSet(repeater));
		OnActionChanged();
	}

	public void ClearPageValue(CF6.oFZ repeater)
	{
		PathsInfoMap[repeater].ClearPageValue();
		OnActionChanged();
	}

	public SetPageType GetPageType(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].SetPageType;
	}

	public string GetPageValueText(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].PageValueText;
	}

	public StringLiteral GetPageValue(CF6.oFZ repeater)
	{
		return PathsInfoMap[repeater].PageValue;
	}

	static IxSetRepeaterToPageAction()
	{
		defaultInfoText = Strings.DefaultInfoText_SetRepeaterPage;
	}
}
