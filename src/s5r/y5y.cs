namespace s5r
{
    /// <summary>
    /// Build B's range of one link inline in a text block (the readable InlineLink.Range): the
    /// inline with its character offset and length.
    /// </summary>
    public class y5y
    {
        private readonly QFz.WFl hyperlink;
        private readonly int start;
        private readonly int length;

        public y5y(QFz.WFl hyperlink, int start, int length)
        {
            this.hyperlink = hyperlink;
            this.start = start;
            this.length = length;
        }

        public int Start => start;

        public int Length => length;
    }
}
