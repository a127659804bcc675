namespace Rqdm
{
    /// <summary>
    /// Build A's text run format: every property a run of rich text can carry. A plain mutable
    /// holder; which of its values count is told by the DxTextProps mask beside it (HqmH.Yqm9).
    /// Font family, underline and strikethrough are read and written through qqdQ / vqdf,
    /// Wqd7 / RqdD and fqdR / Eqd6.
    /// </summary>
    public class Dqdd
    {
        private string fontFamilyName;

        private bool isUnderlined;

        private bool hasStrikethrough;

        /// <summary>
        /// A new format has the normal weight, style and stretch (DirectWrite's zero values of
        /// those are not valid faces); everything else starts at its zero value.
        /// </summary>
        public Dqdd()
        {
            FontWeight = SharpDX.DirectWrite.FontWeight.Normal;
            FontStyle = SharpDX.DirectWrite.FontStyle.Normal;
            FontStretch = SharpDX.DirectWrite.FontStretch.Normal;
        }

        /// <summary>The size in DIPs.</summary>
        public double FontSize { get; set; }

        public SharpDX.DirectWrite.FontWeight FontWeight { get; set; }

        public SharpDX.DirectWrite.FontStyle FontStyle { get; set; }

        public SharpDX.DirectWrite.FontStretch FontStretch { get; set; }

        public KABK.fABu Color { get; set; }

        /// <summary>The link target of the run, or null where the run links nowhere.</summary>
        public object Hyperlink { get; set; }

        /// <summary>The space added after each character, in DIPs.</summary>
        public double CharacterSpacing { get; set; }

        /// <summary>The line height; 0 leaves DirectWrite's default spacing.</summary>
        public double LineSpacing { get; set; }

        public SharpDX.DirectWrite.TextAlignment HorizontalAlignment { get; set; }

        public DAAo.LAAh ListInfo { get; set; }

        public Quaratia.Platform.Baseline TextBaseline { get; set; }

        /// <summary>The font family name.</summary>
        public string qqdQ()
        {
            return fontFamilyName;
        }

        /// <summary>Sets the font family name.</summary>
        public void vqdf(string value)
        {
            fontFamilyName = value;
        }

        /// <summary>Whether the text is underlined.</summary>
        public bool Wqd7()
        {
            return isUnderlined;
        }

        /// <summary>Sets whether the text is underlined.</summary>
        public void RqdD(bool value)
        {
            isUnderlined = value;
        }

        /// <summary>Whether the text is struck through.</summary>
        public bool fqdR()
        {
            return hasStrikethrough;
        }

        /// <summary>Sets whether the text is struck through.</summary>
        public void Eqd6(bool value)
        {
            hasStrikethrough = value;
        }

        /// <summary>
        /// A shallow copy: changing the copy leaves this format as it is; the Hyperlink object is
        /// shared.
        /// </summary>
        public Dqdd Rqdh()
        {
            return (Dqdd)MemberwiseClone();
        }
    }
}
