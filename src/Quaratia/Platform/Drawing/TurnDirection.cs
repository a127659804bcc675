namespace Quaratia.Platform.Drawing
{
    /// <summary>
    /// Direction in which a path turns at a vertex.
    /// </summary>
    public enum TurnDirection
    {
        None,
        Clockwise,
        CounterClockwise
    }
}
