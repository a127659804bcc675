namespace Quaratia.Platform
{
    /// <summary>
    /// How an element keeps its place and size when its container is resized.
    /// </summary>
    public enum ScalingMode
    {
        Scalable,
        FixedSize,
        FixedCenter,
        FixedUpperLeft,
        FixedUpperRight,
        FixedLowerLeft,
        FixedLowerRight,
        FixedOverallPosition,
        FixedHeight
    }
}
