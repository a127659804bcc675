/*
 * Base type for block-level elements that sections and table cells hold.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public class Block : Element
    {
    }
}
