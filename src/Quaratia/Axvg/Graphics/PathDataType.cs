namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of a path segment; the JSON reader picks the segment class by this number.
    /// </summary>
    public enum PathDataType
    {
        Line,
        Arc,
        Bezier
    }
}
