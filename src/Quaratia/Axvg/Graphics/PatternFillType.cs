namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// How a pattern (image) fill repeats or stretches, converted to the platform's image repeat.
    /// </summary>
    public enum PatternFillType
    {
        None,
        Repeat,
        RepeatX,
        RepeatY,
        StretchCover,
        StretchContain,
        Stretch
    }
}
