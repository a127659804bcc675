namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of a gradient fill; the JSON reader picks the gradient class by this number.
    /// </summary>
    public enum GradientType
    {
        Linear,
        Radial,
        Angular
    }
}
