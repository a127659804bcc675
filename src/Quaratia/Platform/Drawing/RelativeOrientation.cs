namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// How an arm or edge is oriented relative to a shape or another edge.
    /// </summary>
    public enum RelativeOrientation
    {
        Null,
        Default,
        Parallel,
        Opposite,
        Inverse,
        Adjacent,
        Inwards,
        Outwards,
        Inner,
        Protrude,
        Intrude,
        Left,
        Right
    }
}
