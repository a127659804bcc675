/*
 * Four lock states; None is 0, so an unset value reads as None.
 */
namespace Quaratia.DocumentModel.Saving.Team
{
    public enum TeamLockType
    {
        None, Local, External, Unsafe
    }
}
