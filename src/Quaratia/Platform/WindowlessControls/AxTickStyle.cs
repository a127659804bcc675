namespace Quaratia.Platform.WindowlessControls
{
    /// <summary>
    /// Where a slider draws its tick marks. No caller names a value yet, so only the default
    /// (zero) value is used.
    /// </summary>
    public enum AxTickStyle
    {
    }
}
