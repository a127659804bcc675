namespace G0Z
{
    /// <summary>
    /// A control that edits formatted text: its text, selection and replacement of a range, and
    /// whether it is read-only.
    /// </summary>
    public interface k04
    {
        Y2a.I2u AttributedString { get; set; }

        void Select(long start, long length = 0);

        void Replace(long start, long length, string text);

        bool ReadOnly { get; set; }
    }
}
