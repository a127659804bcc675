namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// The kind of an inline; the JSON reader picks Run or Span by this number.
    /// </summary>
    public enum InlineType
    {
        Run,
        Span
    }
}
