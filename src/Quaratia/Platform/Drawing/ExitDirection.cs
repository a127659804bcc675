namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Which way a connector arm leaves the crossing of two shapes: toward the higher or lower
    /// side of either shape, outwards, or not determined (Null).
    /// </summary>
    public enum ExitDirection
    {
        Null,
        Shape1Higher,
        Shape1Lower,
        Shape2Higher,
        Shape2Lower,
        Outwards
    }
}
