namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// How a project is published: the first upload, overwriting or updating an earlier one,
    /// to a team project, or to a local folder.
    /// </summary>
    public enum PublishType
    {
        Initial,
        Overwrite,
        Update,
        Team,
        Local
    }
}
