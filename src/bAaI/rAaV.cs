namespace bAaI
{
    /// <summary>
    /// Common base of the nodes read from an SVG file: single elements (SvgElements.SvgElement)
    /// and groups of them (qAa1.nAay).
    /// </summary>
    public abstract class rAaV
    {
    }
}
