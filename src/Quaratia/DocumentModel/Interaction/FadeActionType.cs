namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// What a show/hide action does to its widgets: hide them, show them or toggle them. Hide is
    /// 0: IxFadeWidgetAction.GetShowAnimationType gives Show, the zero value and the rest three
    /// texts, and the switches of builds A, B and C list Hide, Show, Toggle.
    /// </summary>
    public enum FadeActionType
    {
        Hide,
        Show,
        Toggle
    }
}
