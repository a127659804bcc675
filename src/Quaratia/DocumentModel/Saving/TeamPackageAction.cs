/*
 * Five package change kinds, Added through StatusChanged, numbered 0 to 4.
 */
namespace Quaratia.DocumentModel.Saving
{
    public enum TeamPackageAction
    {
        Added, Removed, Moved, Rename, StatusChanged
    }
}
