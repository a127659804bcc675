/*
 * Two list styles: Bulleted (0, the default) and Numbered (1).
 */
namespace Quaratia.Generators.FormattedDocument
{
    public enum ListStyle
    {
        Bulleted, Numbered
    }
}
