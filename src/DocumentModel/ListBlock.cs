/*
 * Block holding an ordered list of item blocks and a ListStyle. Items added via SetItems or Add
 * get this list as parent, so nested items inherit its style.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class ListBlock : Block
    {
        private List<Block> items;
        public IEnumerable<Block> GetItems()
        {
            return items;
        }
        public void SetItems(IEnumerable<Block> value)
        {
            // Replaces any existing items with a copy of the input.
            items = new List<Block>(value);
            foreach(var o in items)
            {
                o.SetParent(this);
            }
        }
        private Quaratia.Generators.FormattedDocument.ListStyle listStyle;
        public Quaratia.Generators.FormattedDocument.ListStyle GetListStyle()
        {
            return listStyle;
        }
        public void SetListStyle(Quaratia.Generators.FormattedDocument.ListStyle value)
        {
            listStyle = value;
        }

        /// <summary>
        /// Reparents the block, then appends it to the end.
        /// </summary>
        public void Add(Block p)
        {
            p.SetParent(this);
            items.Add(p);
        }


        public ListBlock()
        {
            items = new List<Block>();
        }
    }
}
