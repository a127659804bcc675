namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Where a stroke lies against the shape's outline, as the number the JSON gives.
    /// </summary>
    public enum StrokeAlignment
    {
    }
}
