/*
 * A document block holding its sections in the order they were added. Add and AddRange append to a
 * private list, and Sections and Count expose that list without giving out the list itself.
 */
using Quaratia.Generators.FormattedDocument.Generators;
using Quaratia.Generators.FormattedDocument.Styles;
using System.Collections.Generic;

namespace Quaratia.Generators.FormattedDocument
{
    public class Document : Block
    {
        private readonly List<Section> _sections;

        public IEnumerable<Section> Sections => _sections;

        public int Count => _sections.Count;

        public Document() => _sections = new List<Section>();

        public void Add(Section section) => _sections.Add(section);

        public void AddRange(IEnumerable<Section> sections) => _sections.AddRange(sections);
    }
}
