namespace KFt
{
    /// <summary>
    /// Text made of paragraphs.
    /// </summary>
    public interface jFD
    {
        System.Collections.Generic.IEnumerable<YFc.ITextBlock> Paragraphs { get; }
    }
}
