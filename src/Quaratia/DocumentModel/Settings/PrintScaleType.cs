/*
 * Explicit values run 1 to 4, so default(PrintScaleType), which is 0, matches no member.
 */
namespace Quaratia.DocumentModel.Settings
{
    public enum PrintScaleType
    {
        FullSize = 1,
        FitToWidth = 2,
        FitToHeight = 3,
        Custom = 4
    }
}
