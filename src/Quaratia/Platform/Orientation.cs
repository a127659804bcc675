/*
 * Four values, Horizontal (0, the default), Vertical, Both and None; not flags.
 */
namespace Quaratia.Platform
{
    public enum Orientation
    {
        Horizontal, Vertical, Both, None
    }
}
