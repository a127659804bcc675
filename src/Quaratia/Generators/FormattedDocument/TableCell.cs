/*
 * Table cell holding an ordered list of blocks, added one at a time through Add; the list itself
 * cannot be replaced.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class TableCell : Element
    {
        private readonly List<Block> content;

        public IEnumerable<Block> Content
        {
            get { return content; }
        }

        public TableCell()
        {
            content = new List<Block>();
        }

        public void Add(Block block)
        {
            content.Add(block);
        }
    }
}
