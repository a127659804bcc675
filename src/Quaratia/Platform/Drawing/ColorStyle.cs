namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Whether an image is drawn in its own colours, in grey, or tinted with an applied colour.
    /// </summary>
    public enum ColorStyle
    {
        Normal,
        Grayscale,
        AppliedColor
    }
}
