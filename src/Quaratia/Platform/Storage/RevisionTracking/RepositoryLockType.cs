namespace Quaratia.Platform.Storage.RevisionTracking
{
    /// <summary>
    /// Who holds the lock of a repository item: nobody, this user (Local) or someone else
    /// (External).
    /// </summary>
    public enum RepositoryLockType
    {
        None,
        Local,
        External
    }
}
