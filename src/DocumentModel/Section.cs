/*
 * Section of a document, holding an ordered block list, a column count that defaults to 1, and
 * optional column widths. Blocks added via SetBlocks or AddBlock take the section as parent.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class Section : DocumentNode
    {
        private List<Block> blocks;
        public IEnumerable<Block> GetBlocks()
        {
            return blocks;
        }
        public void SetBlocks(IEnumerable<Block> value)
        {
            blocks = new List<Block>(value);
            foreach (var item in blocks)
            {
                item.SetParent(this);
            }
        }
        public bool IsEmpty()
        {
            return blocks.Count == 0;
        }
        public void AddBlock(Block block)
        {
            block.SetParent(this);
            blocks.Add(block);
        }
        /// <summary>
        /// Appends the other section's blocks after this one's. With copyStyle, the other section's
        /// style object replaces this one's; otherwise this section's style is kept.
        /// </summary>
        public void Merge(Section other, bool copyStyle)
        {
            blocks.AddRange(other.GetBlocks());
            if (copyStyle)
            {
                SetStyle(other.GetStyle());
            }
        }

        /// <summary>
        /// Stays null until SetColumnWidths is called.
        /// </summary>
        private List<int> columnWidths;

        public void AddBlocks(IEnumerable<Block> value)
        {
            blocks.AddRange(value);
        }

        private int columnCount;
        public int GetColumnCount()
        {
            return columnCount;
        }
        public void SetColumnCount(int value)
        {
            columnCount = value;
        }
        public List<int> GetColumnWidths()
        {
            return columnWidths;
        }
        public void SetColumnWidths(List<int> value)
        {
            // Stores a copy, so later edits to the caller's list do not change the section, while
            // GetColumnWidths returns the stored list itself.
            columnWidths = new List<int>(value);
        }
        public Section()
        {
            blocks = new List<Block>();
            columnCount = 1;
        }
    }
}
