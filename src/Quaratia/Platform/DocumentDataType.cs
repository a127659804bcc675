/*
 * Seven data types numbered 0 to 6, with Text first and the default.
 */
namespace Quaratia.Platform
{
    public enum DocumentDataType
    {
        Text,
		Number,
        Date,
		SelectList,
        Hyperlink,
        Workflow,
        Static
    }
}
