namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// Step shown by the action button of a team-project dialog: create, save, an operation in
    /// progress, finished.
    /// </summary>
    public enum TeamButtonState
    {
        Create,
        Save,
        Operation,
        Finished
    }
}
