namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The slant of a run's font, converted to the platform's font style.
    /// </summary>
    public enum FontStyle
    {
        Normal,
        Oblique,
        Italic
    }
}
