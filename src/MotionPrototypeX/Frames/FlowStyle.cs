namespace MotionPrototypeX.Frames
{
    /// <summary>
    /// The flow diagram style picked in FlowStyleForm: standard flow shapes, or shapes that
    /// reference their pages.
    /// </summary>
    public enum FlowStyle
    {
        Standard,
        ReferencePage
    }
}
