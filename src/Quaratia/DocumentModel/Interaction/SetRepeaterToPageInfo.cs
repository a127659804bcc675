/*
 * Holds one repeater target's page setting: a SetPageType mode and a StringLiteral page value.
 * GetText renders the literal text in Value mode, or the mode's lowercased display name and a
 * fixed description in other modes. The section-only constructor defaults to Value mode with "0".
 */
using System;
using Quaratia.DocumentModel.Expressions;

namespace Quaratia.DocumentModel.Interaction;

public class SetRepeaterToPageInfo : ActionInfo
{
	private SetPageType setPageType;

	private StringLiteral pageValue;

	public SetPageType SetPageType
	{
		get
		{
			return setPageType;
		}
		set
		{
			setPageType = value;
		}
	}

	public StringLiteral PageValue
	{
		get
		{
			return pageValue;
		}
		set
		{
			pageValue = value;
		}
	}

	public string PageValueText => PageValue.LiteralTextValue;

	public override string TypeName => "SetRepeaterToPageInfo";

	public SetRepeaterToPageInfo(gzw.qzn section)
		: base(section)
	{
		SetPageType = SetPageType.Value;
		PageValue = new StringLiteral(Vmsi(), "0", null, null, null);
	}

	public SetRepeaterToPageInfo(gzw.qzn section, Guid actionId)
		: base(section, actionId)
	{
	}

	/// <summary>
	/// Does nothing when no PageValue is set; otherwise it moves both scopes onto the literal.
	/// </summary>
	public override void RegisterRepeaterScope(UJo.BJY newRepeaterScope, UJo.BJY newTargetRepeaterScope)
	{
		if (PageValue != null)
		{
			PageValue.RepeaterScope = newRepeaterScope;
			PageValue.TargetRepeaterScope = newTargetRepeaterScope;
		}
	}

	/// <summary>
	/// The repeater argument is unused. Value mode returns the literal text as-is, including the
	/// empty string. Any other mode returns the mode's lowercased name, a space and the
	/// description.
	/// </summary>
	public override string GetText(CF6.oFZ repeater = null)
	{
		if (this.SetPageType == SetPageType.Value)
		{
			if (PageValueText.Length <= 0)
			{
				return "";
			}
			return PageValueText;
		}
		return SetPageTypeFunctions.ToDisplayString(this.SetPageType).ToLower() + " " + Strings.SetRepeaterToPage_Description;
	}

	public override string GetInfoText(string prevDescription, CF6.oFZ singleRepeater)
	{
		return prevDescription + " " + Strings.SetRepeaterItemTo_Label + " " + GetText();
	}

	/// <summary>
	/// Resets the page to "0" and keeps the previous scope when there is one. Both data sets are
	/// set to null, unlike in IxSetRepeaterToPageAction.SetPageValue.
	/// </summary>
	public void ClearPageValue()
	{
		PageValue = new StringLiteral(Vmsi(), "0", PageValue?.Scope, null, null);
	}
}
