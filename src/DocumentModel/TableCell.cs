/*
 * Table cell holding a growing list of block elements; the field is never replaced, and within
 * this class only Add appends to it.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class TableCell : DocumentNode
    {
        private readonly List<BlockElement> content;
        
        public IEnumerable<BlockElement> Content
        {
            get
            {
                return content;
            }
        }
        
        /// <summary>
        /// The element's Parent is left unchanged.
        /// </summary>
        public void Add(BlockElement element)
        {
            content.Add(element);
        }
        
        public TableCell()
        {
            content = new List<BlockElement>();
        }
    }
}
