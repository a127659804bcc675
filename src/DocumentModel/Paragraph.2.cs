/*
 * Block node holding an ordered list of inline elements plus a ParagraphType. Add and the Content
 * setter point each child's Parent at this paragraph, so the children inherit its style through
 * GetEffectiveStyle.
 */
using System.Collections.Generic;
using Quaratia.Generators.FormattedDocument;

namespace DocumentModel
{
    public class Paragraph : BlockElement
    {
        private List<InlineElement> content;
        
        private ParagraphType type;
        
        public Paragraph()
        {
            content = new List<InlineElement>(0);
        }
        
        /// <summary>
        /// The element is stored, but unlike Add, this constructor does not set its Parent.
        /// </summary>
        public Paragraph(InlineElement element)
        {
            content = new List<InlineElement>(0);
            content.Add(element);
        }
        
        public ParagraphType Type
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
        
        public IEnumerable<InlineElement> Content
        {
            get
            {
                return content;
            }
            
            // Replaces the list with a copy, so later changes to the caller's collection do not
            // show up; the Content getter returns the live list.
            set
            {
                content = new List<InlineElement>(value);
                foreach (var item in content)
                {
                    item.Parent = this;
                }
            }
        }
        
        public void Add(InlineElement element)
        {
            element.Parent = this;
            content.Add(element);
        }
    }
}
