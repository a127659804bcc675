using System.Collections.Generic;
using Quaratia.Generators.FormattedDocument;

namespace Lkd
{
    /// <summary>
    /// A bulleted or numbered list of blocks; items may be lists themselves. Nk3.WkV writes its
    /// items as paragraphs that refer to one numbering list. Readable twin: DocumentModel.ListBlock
    /// (version 1 of that tree, GetListStyle and GetItems).
    /// </summary>
    public class jkx : Block
    {
        private readonly List<Block> items = new List<Block>();

        private ListStyle listStyle;

        /// <summary>The list style (readable: GetListStyle).</summary>
        public ListStyle PT9n() => this.listStyle;

        /// <summary>The items (readable: GetItems).</summary>
        public IEnumerable<Block> YT9c() => this.items;
    }
}
