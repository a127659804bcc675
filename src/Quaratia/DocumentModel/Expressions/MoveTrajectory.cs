namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// The path an animated move takes: a straight line or an arc in either direction.
    /// </summary>
    public enum MoveTrajectory
    {
        Straight,
        ArcClockwise,
        ArcAntiClockwise
    }
}
