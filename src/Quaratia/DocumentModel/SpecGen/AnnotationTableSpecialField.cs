namespace Quaratia.DocumentModel.SpecGen
{
	/// <summary>
	/// NonSpecial marks an ordinary field; the others are filled from object data, not typed text.
	/// </summary>
	public enum AnnotationTableSpecialField
	{
		NonSpecial,
		Footnote,
		Name,
		Interactions,
		WidgetText,
		WidgetTooltip,
		PageMasterId,
		PageMaster,
		PageMasterName,
		PageMasterNumber,
		MasterBehavior,
		ObjectId,
		FootnoteNumber,
		ListOptions,
		LocationAndSize,
		Notes
	}
}
