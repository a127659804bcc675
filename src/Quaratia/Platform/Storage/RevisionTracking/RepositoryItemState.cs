namespace Quaratia.Platform.Storage.RevisionTracking
{
    /// <summary>
    /// State of a local item against the repository.
    /// </summary>
    public enum RepositoryItemState
    {
        None,
        New,
        Modified,
        Deleted,
        Conflicted
    }
}
