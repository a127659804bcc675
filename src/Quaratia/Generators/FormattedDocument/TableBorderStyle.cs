/*
 * Single is 0 and None is 1, so the default value is Single, not None.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public enum TableBorderStyle
    {
        Single, None
    }
}
