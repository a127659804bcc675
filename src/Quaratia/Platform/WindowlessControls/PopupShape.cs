namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// Outline of a popup: a plain box, or a box with an arrow on the side named.
    /// </summary>
    public enum PopupShape
    {
        Normal,
        ArrowUp,
        ArrowDown,
        ArrowLeft,
        ArrowRight
    }
}
