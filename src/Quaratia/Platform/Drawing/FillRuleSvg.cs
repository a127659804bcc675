namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// SVG fill rule of a path. Nonzero is the spelling SVG files use for NonZero.
    /// </summary>
    public enum FillRuleSvg
    {
        Unspecified,
        NonZero,
        EvenOdd,
        Nonzero = NonZero
    }
}
