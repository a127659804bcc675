/*
 * Base type for inline elements held by paragraphs and headings.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public class Inline : Element
    {
    }
}
