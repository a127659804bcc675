namespace HrEf
{
    /// <summary>
    /// Build B's text format: every property a run of rich text can carry. It is a plain mutable
    /// holder; which of its values count is told apart by a DxTextProps mask beside it (see
    /// DrEi.MaskedFormat, which knows this class by its readable name Format). The font family,
    /// the underline and the strikethrough are also read and written through the methods GIAa /
    /// cIAH, XI6r / CI6j and kI6G / nI6O.
    /// </summary>
    public class OrEd
    {
        private string fontFamilyName;

        private bool isUnderlined;

        private bool hasStrikethrough;

        /// <summary>
        /// A new format has the normal weight, style and stretch (DirectWrite's zero values of
        /// those are not valid faces); everything else starts at its zero value.
        /// </summary>
        public OrEd()
        {
            Lraj.eraw.uYtZJ6();
            this.FontWeight = global::SharpDX.DirectWrite.FontWeight.Normal;
            this.FontStyle = global::SharpDX.DirectWrite.FontStyle.Normal;
            this.FontStretch = global::SharpDX.DirectWrite.FontStretch.Normal;
            this.TextBaseline = Quaratia.Platform.Baseline.Normal;
        }

        public string FontFamilyName
        {
            get { return this.fontFamilyName; }
            set { this.fontFamilyName = value; }
        }

        /// <summary>The size in DIPs, as DirectWrite gives and takes it.</summary>
        public float FontSize { get; set; }

        public global::SharpDX.DirectWrite.FontWeight FontWeight { get; set; }

        public global::SharpDX.DirectWrite.FontStyle FontStyle { get; set; }

        public global::SharpDX.DirectWrite.FontStretch FontStretch { get; set; }

        public XrKJ.WrKo Color { get; set; }

        /// <summary>The link target of the run, or null where the run links nowhere.</summary>
        public object Hyperlink { get; set; }

        public bool IsUnderlined
        {
            get { return this.isUnderlined; }
            set { this.isUnderlined = value; }
        }

        public bool HasStrikethrough
        {
            get { return this.hasStrikethrough; }
            set { this.hasStrikethrough = value; }
        }

        /// <summary>The space added after each character, in DIPs.</summary>
        public float CharacterSpacing { get; set; }

        /// <summary>
        /// The line height as a multiple of the font's; 0 leaves DirectWrite's default spacing.
        /// </summary>
        public double LineSpacing { get; set; }

        public global::SharpDX.DirectWrite.TextAlignment HorizontalAlignment { get; set; }

        public zalrevo.TextIndent ListInfo { get; set; }

        public Quaratia.Platform.Baseline TextBaseline { get; set; }

        /// <summary>The font family name.</summary>
        public string GIAa()
        {
            return this.fontFamilyName;
        }

        /// <summary>Sets the font family name.</summary>
        public void cIAH(string value)
        {
            this.fontFamilyName = value;
        }

        /// <summary>Whether the text is underlined.</summary>
        public bool XI6r()
        {
            return this.isUnderlined;
        }

        /// <summary>Sets whether the text is underlined.</summary>
        public void CI6j(bool value)
        {
            this.isUnderlined = value;
        }

        /// <summary>Whether the text is struck through.</summary>
        public bool kI6G()
        {
            return this.hasStrikethrough;
        }

        /// <summary>Sets whether the text is struck through.</summary>
        public void nI6O(bool value)
        {
            this.hasStrikethrough = value;
        }
    }
}
