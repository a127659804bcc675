namespace Quaratia.Platform.Storage.RevisionTracking
{
    /// <summary>
    /// Connection state of a revision (team) provider.
    /// </summary>
    public enum RevisionProviderState
    {
        Offline,
        Online,
        PartiallyOnline,
        ReadOnly
    }
}
