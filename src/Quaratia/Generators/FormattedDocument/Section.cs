/*
 * Document section holding blocks plus column settings; ColumnCount starts at 1 while ColumnWidths
 * stays null until assigned, and Append merges another section's blocks and optionally its style.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Section : Element
    {
        private List<Block> content;
        private List<int> columnWidths;
        private int columnCount;

        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = value; }
        }

        public List<int> ColumnWidths
        {
            get { return columnWidths; }
            // Stores a copy, so the caller's list can change without affecting the section.
            set { columnWidths = new List<int>(value); }
        }

        public IEnumerable<Block> Content
        {
            get { return content; }
            set
            {
                content = new List<Block>(value);
                foreach (Block block in content)
                {
                    block.Parent = this;
                }
            }
        }

        public Section()
        {
            content = new List<Block>();
            columnCount = 1;
        }

        /// <summary>
        /// True when the section holds no blocks, regardless of column settings.
        /// </summary>
        public bool IsEmpty()
        {
            return content.Count == 0;
        }

        public void Add(Block block)
        {
            block.Parent = this;
            content.Add(block);
        }

        public void Append(Section other, bool copyStyle)
        {
            content.AddRange(other.Content);
            if (copyStyle)
            {
                // Shares the other section's Style object rather than copying it, so later Set
                // calls on either section's style affect both.
                Style = other.Style;
            }
        }

        public void AddRange(IEnumerable<Block> blocks)
        {
            content.AddRange(blocks);
        }
    }
}
