namespace Quaratia.Document
{
    /// <summary>
    /// The interaction events the document API names. Other stands for every event it has no
    /// name for.
    /// </summary>
    public enum RPEventType
    {
        Error = -1,
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnLoad,
        OnKeyUp,
        Raised,
        Other
    }
}
