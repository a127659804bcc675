namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The window or frame a link opens in; Invalid marks a target that cannot be used.
    /// </summary>
    public enum LinkType
    {
        Invalid = -1,
        Current,
        New,
        Popup,
        Parent,
        Frame,
        ParentFrame
    }
}
