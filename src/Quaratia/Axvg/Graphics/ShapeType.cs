namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of a shape; the JSON reader picks the shape class by this number.
    /// </summary>
    public enum ShapeType
    {
        Rect,
        Ellipse,
        Path,
        Line,
        Image,
        Symbol
    }
}
