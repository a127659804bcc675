namespace Quaratia.Platform
{
    /// <summary>
    /// How an element keeps its place and size when its container is resized. The modes are
    /// flags: callers combine them (FixedSize | FixedLowerRight) and every build tests each with
    /// (mode &amp; X) == X, so each takes a bit of its own. The order of the bits is a guess (no
    /// build stores or casts a raw value); FixedSize comes first in the builds' combinations.
    /// </summary>
    [System.Flags]
    public enum ScalingMode
    {
        Scalable = 0,
        FixedSize = 1,
        FixedCenter = 2,
        FixedUpperLeft = 4,
        FixedUpperRight = 8,
        FixedLowerLeft = 16,
        FixedLowerRight = 32,
        FixedOverallPosition = 64,
        FixedHeight = 128
    }
}
