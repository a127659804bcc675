namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Letter casing applied to a run's text.
    /// </summary>
    public enum TextTransform
    {
        None,
        Uppercase,
        Lowercase
    }
}
