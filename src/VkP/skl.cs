namespace VkP
{
    /// <summary>
    /// Page size and margins of one section of a generated Word document, in twentieths of a point
    /// as the sectPr's pgSz and pgMar hold them. vkr.DocumentInsertion reads them from the target
    /// document's section after the insertion point; Nk3.WkV writes them back into each section's
    /// sectPr. Readable twins: PageSettings (DocxGeneratorContext) and PageSetup (BookmarkDocument).
    /// </summary>
    public class skl
    {
        private int top;
        private int right;
        private int bottom;
        private int left;
        private int footer;
        private int gutter;

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>When set, pgSz gets orient="landscape"; Width and Height are not swapped.</summary>
        public bool Landscape { get; set; }

        public int Header { get; set; }

        /// <summary>Top margin.</summary>
        public int mT5g() => this.top;

        public void cT5P(int value)
        {
            this.top = value;
        }

        /// <summary>Right margin.</summary>
        public int jT53() => this.right;

        public void oT51(int value)
        {
            this.right = value;
        }

        /// <summary>Bottom margin.</summary>
        public int TT54() => this.bottom;

        public void NT5O(int value)
        {
            this.bottom = value;
        }

        /// <summary>Left margin.</summary>
        public int CT5x() => this.left;

        public void kT5a(int value)
        {
            this.left = value;
        }

        /// <summary>Footer distance.</summary>
        public int qT5E() => this.footer;

        public void rT5I(int value)
        {
            this.footer = value;
        }

        /// <summary>Gutter.</summary>
        public int gT5Z() => this.gutter;

        public void XT5C(int value)
        {
            this.gutter = value;
        }
    }
}
