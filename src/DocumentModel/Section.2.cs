/*
 * Container of block elements with column layout settings: ColumnCount starts at 1 and
 * ColumnWidths stays null until assigned. Add and the Content setter set Parent on each block,
 * while AddRange and Merge append blocks without touching their Parent.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class Section : DocumentNode
    {
        private List<BlockElement> content;
        
        private List<int> columnWidths;
        
        private int columnCount;
        
        public int ColumnCount
        {
            get
            {
                return columnCount;
            }
            
            set
            {
                columnCount = value;
            }
        }
        
        public List<int> ColumnWidths
        {
            get
            {
                return columnWidths;
            }
            
            set
            {
                // Stores a copy, yet the getter hands back the stored list itself, so callers can
                // edit it in place.
                columnWidths = new List<int>(value);
            }
        }
        
        public IEnumerable<BlockElement> Content
        {
            get
            {
                return content;
            }
            
            set
            {
                content = new List<BlockElement>(value);
                foreach (var item in content)
                {
                    item.Parent = this;
                }
            }
        }
        
        public bool IsEmpty()
        {
            return content.Count == 0;
        }
        
        public void Add(BlockElement element)
        {
            element.Parent = this;
            content.Add(element);
        }
        
        /// <summary>
        /// Blocks are appended, not moved: other keeps them, and they keep their old Parent. With
        /// copyStyle, both sections share the same StyleSet instance, so edits to one affect the
        /// other.
        /// </summary>
        public void Merge(Section other, bool copyStyle)
        {
            content.AddRange(other.Content);
            if (copyStyle)
            {
                Style = other.Style;
            }
        }
        
        public void AddRange(IEnumerable<BlockElement> elements)
        {
            content.AddRange(elements);
        }
        
        public Section()
        {
            content = new List<BlockElement>();
            columnCount = 1;
        }
    }
}
