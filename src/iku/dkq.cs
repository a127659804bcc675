using Quaratia.Generators.FormattedDocument;

namespace iku
{
    /// <summary>
    /// An RTF file that a generated Word document embeds as an altChunk: Data is the file's path.
    /// Readable twins: RtfAttachment (DocxGeneratorContext), EmbeddedFile (BookmarkDocument) and
    /// DocumentModel.RawBlock, whose Data is likewise never assigned in its own class.
    /// </summary>
    public class dkq : Block
    {
        private readonly string data;

        public string Data => this.data;
    }
}
