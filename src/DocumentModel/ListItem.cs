/*
 * Block node holding a run of inline content at a numeric Level, which is stored without any range
 * check.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class ListItem : BlockElement
    {
        private List<InlineElement> content;
        
        private int level;
        
        public int Level
        {
            get
            {
                return level;
            }
            
            set
            {
                level = value;
            }
        }
        
        public IEnumerable<InlineElement> Content
        {
            get
            {
                return content;
            }
            
            // Copies the given sequence and points each item's Parent here; a null sequence
            // throws, and items from the old list keep their Parent.
            set
            {
                content = new List<InlineElement>(value);
                foreach (var item in content)
                {
                    item.Parent = this;
                }
            }
        }
        
        public ListItem()
        {
            content = new List<InlineElement>(0);
        }
    }
}
