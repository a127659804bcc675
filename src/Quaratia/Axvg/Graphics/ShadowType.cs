namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Whether a shadow falls outside the shape or inside it.
    /// </summary>
    public enum ShadowType
    {
        Outer,
        Inner
    }
}
