namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// The easing curve of an animated move, resize or scroll. None (also spelled none) is an
    /// instant change; callers test "greater than none" to see whether there is an animation.
    /// </summary>
    public enum AnimationEasing
    {
        None = 0,
        none = None,
        Swing,
        Linear,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
        EaseOutBounce,
        EaseOutElastic
    }
}
