/*
 * Four relation kinds numbered 0 to 3, with Image first and the default.
 */
namespace Quaratia.Generators.FormattedDocument.Generators.DocxGenerator
{
    public enum RelationType
    {
        Image,
        Hyperlink,
        Numbering,
        RTF
    }
}
