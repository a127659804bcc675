/*
 * Three paragraph kinds: Normal (0, the default), Image and Hidden.
 */
namespace Quaratia.Generators.FormattedDocument
{
    public enum ParagraphType
    {
        Normal, Image, Hidden
    }
}
