namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Horizontal alignment of a paragraph's text.
    /// </summary>
    public enum StringHorizontalAlignment
    {
        Left,
        Center,
        Right,
        Justified
    }
}
