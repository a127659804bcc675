namespace wCT
{
    /// <summary>
    /// A text editor whose attributed text, selection, replacement and read-only state a
    /// wrapping control passes through.
    /// </summary>
    public interface FCv
    {
        P5x.t5b AttributedString { get; set; }

        bool ReadOnly { get; set; }

        void Select(long start, long length = 0);

        void Replace(long start, long length, string text);
    }
}
