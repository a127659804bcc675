/*
 * Seven content kinds numbered 0 to 6, with ColumnBreak as the default.
 */
namespace Quaratia.DocumentModel.SpecGen
{
    public enum ContentType
    {
		ColumnBreak,
		PageNote,
		PageInteractions,
		Screenshot,
		WidgetTable,
		MasterList,
		MasterUsage
    }
}
