namespace Quaratia.DocumentModel.Interaction;

/// <summary>
/// The reference texts of IxSetRepeaterToPageAction; they override members of a case-value base
/// and read CaseValue, neither of which the tree holds (as IxSetWidgetSizeAction.2.cs).
/// </summary>
public partial class IxSetRepeaterToPageAction
{
	protected override string ToReferences(CaseValue input)
	{
		// Values below the threshold name one item; the rest use the plural text.
		if (input < CaseValue.SpecificValueCasesThreshold)
		{
			return Strings.ActionToReferencesFormat_Item;
		}
		return Strings.ActionToReferencesFormat_Items;
	}

	protected override string ToLocalReferences(CaseValue input)
	{
		// Same split as ToReferences, with a lower-case plural for local references.
		if (input < CaseValue.SpecificValueCasesThreshold)
		{
			return Strings.ActionToReferencesFormat_Item;
		}
		return Strings.ActionToReferencesFormat_Items_LowerCase;
	}
}
