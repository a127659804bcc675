/*
 * Block of inline content with a ParagraphType. Inlines set through Content or AddInline take this
 * paragraph as parent.
 */
using System;
using System.Collections.Generic;

namespace DocumentModel
{
    public class Paragraph : Block
    {
        private List<Inline> content;
        /// <summary>
        /// Defaults to the enum's zero value.
        /// </summary>
        private Quaratia.Generators.FormattedDocument.ParagraphType type;

        public Paragraph()
        {
            content = new List<Inline>();
        }
        /// <summary>
        /// Starts with a one-item content list holding the given inline.
        /// </summary>
        public Paragraph(Inline inline)
        {
            content = new List<Inline>();
            content.Add(inline);

        }
        public Quaratia.Generators.FormattedDocument.ParagraphType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public IEnumerable<Inline> Content
        {
            get
            {
                return content;
            }
            // Replacing Content copies the input and reparents every item, discarding the previous
            // inlines.
            set
            {
                content = new List<Inline>(value);
                foreach (var o in content)
                {
                    o.SetParent(this);
                }
            }
        }
        /// <summary>
        /// Appends at the end, keeping insertion order.
        /// </summary>
        public void AddInline(Inline inline)
        {
            inline.SetParent(this);
            content.Add(inline);
        }
    }
}
