/*
 * Four alignments, Left, Right, Center and Justified, numbered 0 to 3.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public enum HorizontalAlignment
    {
        Left, Right, Center, Justified
    }
}
