/*
 * Paragraph block holding a ParagraphType and an ordered list of inline content; both Add and the
 * Content setter make the paragraph the parent of each inline, so computed styles inherit from it.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Paragraph : Block
    {
        private List<Inline> content;
        private ParagraphType type;

        public Paragraph()
        {
            content = new List<Inline>(0);
        }

        public ParagraphType Type
        {
            get { return type; }
            set { type = value; }
        }

        public IEnumerable<Inline> Content
        {
            get { return content; }
            set
            {
                // Replaces the whole list with a copy of the given sequence.
                content = new List<Inline>(value);
                foreach (Inline inline in content)
                {
                    inline.Parent = this;
                }
            }
        }

        public void Add(Inline inline)
        {
            inline.Parent = this;
            content.Add(inline);
        }
    }
}
