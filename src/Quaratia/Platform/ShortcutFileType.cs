/*
 * Unknown is -1, so default(ShortcutFileType) is Rp, at 0.
 */
namespace Quaratia.Platform
{
    public enum ShortcutFileType
    {
        Unknown=-1,
        Rp = 0,
        TeamRp = 1,
        Lib = 2,
        TeamLib = 3
    }
}
