namespace Quaratia.UI.Dialogs
{
    /// <summary>
    /// The flow diagram style picked in FlowStyleDialog: standard flow shapes, or shapes that
    /// reference their pages (build A's twin is MotionPrototypeX.Frames.FlowStyle).
    /// </summary>
    public enum FlowStyle
    {
        Standard,
        ReferencePage
    }
}
