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
		Notes,
		/// <summary>The widget's type name, a column of build C's annotation CSV export (KNk.qNN).</summary>
		WidgetType
	}
}
