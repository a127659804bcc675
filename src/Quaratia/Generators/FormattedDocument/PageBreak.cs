/*
 * Inline marker for a page break, carrying no data beyond Element.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public class PageBreak : Inline
    {
    }
}
