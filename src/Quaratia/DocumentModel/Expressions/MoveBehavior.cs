namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// How a move or resize action takes its amount: by an offset (Delta) or to a place
    /// (Location, Absolute), following a drag (whole, along x or y, from where the drag started, or
    /// together with the dragged widget), or as a change of size (both ways, one way, inverted,
    /// anchored). IxConstants maps each to its event name.
    /// </summary>
    public enum MoveBehavior
    {
        Delta,
        Location,
        None,
        Absolute,
        Drag,
        DragX,
        DragY,
        LocationBeforeDrag,
        WithThis,
        SizeDelta,
        SizeDeltaX,
        SizeDeltaY,
        SizeDeltaInverse,
        Resize,
        ResizeAnchored
    }
}
