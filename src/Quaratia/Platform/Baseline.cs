namespace Quaratia.Platform
{
    /// <summary>
    /// Specifies the baseline to align text.
    /// </summary>
    public enum Baseline
    {
        /// <summary>
        /// Vertical offset of text compared with the normal baseline.
        /// </summary>
        Normal, Superscript, Subscript
    }
}
