namespace Quaratia.DocumentModel.Interaction;

/// <summary>
/// The reference texts of IxSetWidgetSizeAction; they override members of a case-value base and
/// read CaseValue, neither of which the tree holds.
/// </summary>
public partial class IxSetWidgetSizeAction
{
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
}
