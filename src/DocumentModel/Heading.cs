/*
 * Block holding a list of inline content plus an integer level.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class Heading : Block
    {
        public IEnumerable<Inline> Content
        {
            get
            {
                return content;
            }
            // The setter copies the sequence and makes this heading the parent of each inline.
            set
            {
                content = new List<Inline>(value);
                foreach(var o in content)
                {
                    o.SetParent(this);
                }
            }
        }
        private List<Inline> content;
        /// <summary>
        /// Level is stored as given, with no range enforced here, and defaults to 0.
        /// </summary>
        private int level;
        public int GetLevel()
        {
            return level;
        }
        public void SetLevel(int value)
        {
            level = value;
        }

        public Heading()
        {
            content = new List<Inline>();
        }
    }
}
