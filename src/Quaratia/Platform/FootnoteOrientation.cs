namespace Quaratia.Platform
{
    /// <summary>
    /// Describes a footnote's orientation.
    /// </summary>
    public enum FootnoteOrientation
    {
        /// <summary>
        /// The footnote is positioned within the annotated element.
        /// </summary>
        InsideCorner,
        /// <summary>
        /// The footnote is positioned overhanging the annotated element.
        /// </summary>
        OnCorner
    }
}
