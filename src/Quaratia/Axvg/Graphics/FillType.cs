namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of a fill; the JSON reader picks the fill class by this number.
    /// </summary>
    public enum FillType
    {
        Solid,
        Gradient,
        Pattern
    }
}
