namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Kind of one interval of a line pattern.
    /// </summary>
    public enum IntervalType
    {
        Dash,
        Dot,
        Space
    }
}
