namespace Quaratia.Platform
{
    /// <summary>
    /// Where a control is hosted; controls pick their colours and metrics from it.
    /// </summary>
    public enum ControlContext
    {
        Panel,
        PanelExt,
        Form,
        Tab,
        Toolbar,
        MainToolbar,
        AdaptiveBar,
        AdaptiveRemove,
        AlignmentControl,
        AnnEditor,
        WelcomeScreen,
        WelcomeScreenWarning,
        PublishDialog,
        ImageControl,
        IconSelectList,
        PlainScrollableTextBox,
        Footnote,
        Toggle
    }
}
