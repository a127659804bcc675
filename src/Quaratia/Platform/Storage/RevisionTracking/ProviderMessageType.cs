namespace Quaratia.Platform.Storage.RevisionTracking
{
    /// <summary>
    /// Kind of a message that a revision provider reports while it works.
    /// </summary>
    public enum ProviderMessageType
    {
        ProgressMessage
    }
}
