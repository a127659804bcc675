namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// When a link is underlined.
    /// </summary>
    public enum LinkUnderlineMode
    {
        Mouseover,
        Never
    }
}
