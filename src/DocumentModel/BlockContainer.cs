/*
 * Holds an ordered list of blocks, which Content exposes read-only and Add extends at the end in
 * insertion order.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class BlockContainer : DocumentNode
    {
        public IEnumerable<Block> Content
        {
            get
            {
                return content;
            }
        }
        readonly List<Block> content;
        public void Add(Block block)
        {
            content.Add(block);
        }
        public BlockContainer()
        {
            content = new List<Block>();
        }
    }
}
