namespace Quaratia.DocumentModel.Edit
{
    /// <summary>How a z-order edit reorders the objects; Index places them at a given position.</summary>
    public enum ZOrderEditAction
    {
        BringToFront,
        BringForward,
        SendBackward,
        SendToBack,
        Index
    }
}
