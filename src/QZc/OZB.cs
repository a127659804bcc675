namespace QZc
{
    /// <summary>
    /// A settings panel of one publish target (local folder, workspace, ...): it says which kind
    /// of publishing it sets up.
    /// </summary>
    public interface OZB
    {
        Quaratia.Platform.WindowlessControls.PublishType hCsS();
    }
}
