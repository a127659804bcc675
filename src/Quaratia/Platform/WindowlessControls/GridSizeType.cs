namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// How a grid row or column is sized: a fixed length, a share of the rest, or fitted to its
    /// content.
    /// </summary>
    public enum GridSizeType
    {
        Fixed,
        Proportional,
        Fit
    }
}
