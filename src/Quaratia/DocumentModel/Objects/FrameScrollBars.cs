/*
 * Numbering starts at 1, so default(FrameScrollBars), which is 0, names no member.
 */
namespace Quaratia.DocumentModel.Objects
{
    public enum FrameScrollBars
    {
        Auto = 1,
        Scroll,
        Hidden
    }
}
