namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Vertical placement of text and content, converted to the platform's alignments.
    /// </summary>
    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom
    }
}
