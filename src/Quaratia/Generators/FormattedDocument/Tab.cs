/*
 * An inline element with no members, standing for a tab in paragraph and heading content.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public class Tab : Inline
    {
    }
}
