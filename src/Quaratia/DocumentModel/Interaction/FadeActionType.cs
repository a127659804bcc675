namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// What a show/hide action does to its widgets: show them, hide them or toggle them.
    /// </summary>
    public enum FadeActionType
    {
        Show,
        Hide,
        Toggle
    }
}
