/*
 * Three actions, None, Refresh and FileLoad; None is 0 and the default.
 */
namespace Quaratia.DocumentModel.Saving
{
    public enum DocumentChangeAction
    {
        None, Refresh, FileLoad
    }
}
