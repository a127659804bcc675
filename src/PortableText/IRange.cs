namespace PortableText
{
    /// <summary>
    /// A span of text: the offset of its first character and its length (TextRanges.TextRange.FromRange
    /// copies both).
    /// </summary>
    public interface IRange
    {
        int Start { get; }

        int Length { get; }
    }
}
