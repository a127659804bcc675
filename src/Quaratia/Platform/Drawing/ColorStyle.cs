namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Whether an image is drawn in grey (any nonzero value) or in colour; AppliedColor, the
    /// styles' default, is the same zero value as Normal.
    /// </summary>
    public enum ColorStyle
    {
        Normal,
        Grayscale,
        AppliedColor = Normal
    }
}
