/*
 * Inline marker for a page break that carries no data.
 */
namespace DocumentModel
{
    public class PageBreak : Inline
    {
    }
}
