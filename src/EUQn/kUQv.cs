namespace EUQn
{
    /// <summary>
    /// A control whose content is an attributed string that can be selected and replaced in
    /// place.
    /// </summary>
    public interface kUQv
    {
        c17M.P17A AttributedString { get; set; }

        bool ReadOnly { get; set; }

        void Select(long start, long length = 0);

        void Replace(long start, long length, string text);
    }
}
