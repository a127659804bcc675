namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// The animation of a show or hide: none, a fade, a slide or a flip in one of four
    /// directions; Invalid marks a value that could not be read.
    /// </summary>
    public enum FadeEasingType
    {
        Invalid = -1,
        None = 0,
        Fade,
        SlideRight,
        SlideLeft,
        SlideUp,
        SlideDown,
        FlipRight,
        FlipLeft,
        FlipUp,
        FlipDown
    }
}
