/*
 * Root of the tree, holding an ordered list of sections. Sections added through SetSections or
 * AddSection get the document as parent, so style lookups from inner nodes can reach it.
 */
using System.Collections.Generic;

namespace DocumentModel
{
    public class Document : DocumentNode
    {
        private List<Section> sections;
        public IEnumerable<Section> GetSections()
        {
            return sections;
        }
        public void SetSections(IEnumerable<Section> value)
        {
            // Copies the input so later changes to the caller's sequence do not affect the
            // document.
            sections = new List<Section>(value);
            foreach (var item in sections)
            {
                item.SetParent(this);
            }
        }
        public bool IsEmpty()
        {
            return sections.Count == 0;
        }
        public void AddSection(Section section)
        {
            section.SetParent(this);
            sections.Add(section);
        }
        public void AppendSections(Document other)
        {
            sections.AddRange(other.GetSections());
        }

        public Document()
        {
            sections = new List<Section>();
        }
    }
}
