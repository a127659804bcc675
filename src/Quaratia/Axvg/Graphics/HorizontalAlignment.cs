namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Horizontal placement, converted to the platform's layout alignment.
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
