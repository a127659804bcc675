namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// How an arm or edge is oriented relative to a shape or another edge.
    /// Names that share a value are the names the three builds use for it: 0 is what the
    /// callers cast from 0 and test as default(RelativeOrientation), 1 what they cast from 1.
    /// </summary>
    public enum RelativeOrientation
    {
        Null = 0,
        Default = 0,
        Parallel = 2,
        Opposite = 1,
        Inverse = 0,
        Adjacent = 0,
        Inwards = 0,
        Outwards = 1,
        Inner = 0,
        Protrude = 1,
        Intrude = 0,
        Left = 3,
        Right = 4
    }
}
