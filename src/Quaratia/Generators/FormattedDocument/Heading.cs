/*
 * Heading block with a numeric level and a list of inline content whose items get this heading as
 * parent when assigned through Content.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Heading : Block
    {
        private List<Inline> content;
        private int level;

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public IEnumerable<Inline> Content
        {
            get { return content; }
            set
            {
                // Copies the given sequence before reparenting, so the caller's collection stays
                // separate.
                content = new List<Inline>(value);
                foreach (Inline inline in content)
                {
                    inline.Parent = this;
                }
            }
        }

        public Heading()
        {
            content = new List<Inline>(0);
        }
    }
}
