namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// CSS overflow of a box's content.
    /// </summary>
    public enum Overflow
    {
        Visible,
        Hidden,
        Scroll,
        Auto,
        Inherit
    }
}
