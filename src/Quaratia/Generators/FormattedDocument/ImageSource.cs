/*
 * Two image sources: File at 0 (the default) and Object at 1.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public enum ImageSource
    {
        File,
        Object
    }
}
