/*
 * Root of the element tree, holding an ordered list of sections; the Sections setter and
 * AddSection make the document each section's parent, so style lookups can climb to it.
 */
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Document : Element
    {
        private List<Section> sections;

        public IEnumerable<Section> Sections
        {
            get { return sections; }
            set
            {
                // Copies the sequence, so later changes to the caller's collection don't affect
                // the document.
                sections = new List<Section>(value);
                foreach (Section section in sections)
                {
                    section.Parent = this;
                }
            }
        }

        public Document()
        {
            sections = new List<Section>();
        }

        public bool IsEmpty()
        {
            return sections.Count == 0;
        }

        public void AddSection(Section section)
        {
            section.Parent = this;
            sections.Add(section);
        }

        public void Append(Document other)
        {
            sections.AddRange(other.Sections);
        }
    }
}
