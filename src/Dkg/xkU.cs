namespace Dkg
{
    /// <summary>
    /// Which kinds of part a generated Word document holds, so that the package's content types
    /// list names each of them. Nk3.WkV sets them as it writes images and RTF chunks;
    /// vkr.DocumentInsertion ORs them together across insertions. Readable twins: ContentTypes
    /// (DocxGeneratorContext: SetHasJpeg, SetHasPng, SetHasRtf) and ContentTypeFlags
    /// (BookmarkDocument). The third and fourth flags are set by no writer in the tree, so their
    /// meaning is not known.
    /// </summary>
    public class xkU
    {
        private bool jpeg;
        private bool png;
        private bool flag3;
        private bool flag4;
        private bool rtf;

        /// <summary>A JPEG image is present.</summary>
        public bool AT2Q() => this.jpeg;

        public void sT2G(bool value)
        {
            this.jpeg = value;
        }

        /// <summary>A PNG image is present.</summary>
        public bool fT2C() => this.png;

        public void ET2b(bool value)
        {
            this.png = value;
        }

        public bool gT2I() => this.flag3;

        public void QT2l(bool value)
        {
            this.flag3 = value;
        }

        public bool GT27() => this.flag4;

        public void VT2o(bool value)
        {
            this.flag4 = value;
        }

        /// <summary>An RTF file is embedded as an altChunk.</summary>
        public bool IT2F() => this.rtf;

        public void CT2V(bool value)
        {
            this.rtf = value;
        }
    }
}
