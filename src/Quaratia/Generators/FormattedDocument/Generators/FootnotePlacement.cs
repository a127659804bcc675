/*
 * Two footnote placements: AtCorner (0, the default) and InsideCorner (1).
 */
namespace Quaratia.Generators.FormattedDocument.Generators
{
    public enum FootnotePlacement
    {
        AtCorner,
        InsideCorner
    }
}
