namespace Quaratia.Platform.Storage.RevisionTracking
{
    /// <summary>
    /// How a user signs in to a team repository server; the credential holders only store and
    /// hand back the value.
    /// </summary>
    public enum AuthenticationType
    {
    }
}
