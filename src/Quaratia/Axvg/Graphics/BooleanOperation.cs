namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// How a shape combines with the shapes before it; None leaves it separate.
    /// </summary>
    public enum BooleanOperation
    {
        None,
        Union,
        Subtract,
        Intersect,
        Difference
    }
}
