namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// Whether a move action moves a widget by an offset (Delta) or to a place (Location).
    /// </summary>
    public enum MoveBehavior
    {
        Delta,
        Location
    }
}
