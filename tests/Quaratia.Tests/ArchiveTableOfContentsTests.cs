using DrNJ;
using Xunit;
using YrNH;

namespace Quaratia.Tests
{
    // Paged data archive (build B): each new file gets the lowest free id (0 is the header's), and is found by name or id.
    public class ArchiveTableOfContentsTests
    {
        // As DataArchive.Create does: the record takes the table's next id, then is added.
        private static RecordT Create(TableOfContents toc, string name)
        {
            var record = new RecordT { Id = toc.NextId(), Name = name };
            toc.Add(record);
            return record;
        }

        [Fact]
        public void NewFilesTakeTheLowestFreeIdAndRemovedFilesFreeTheirs()
        {
            var toc = new TableOfContents();
            var a = Create(toc, "a.xml");
            var b = Create(toc, "b.xml");
            var c = Create(toc, "c.xml");
            Assert.Equal(new[] { 1, 2, 3 }, new[] { a.Id, b.Id, c.Id });

            toc.Remove("b.xml");
            Assert.Null(toc.Find("b.xml"));
            Assert.Null(toc[2]);
            Assert.Equal(new[] { "a.xml", "c.xml" }, toc.GetNames());

            var d = Create(toc, "d.xml");
            Assert.Equal(2, d.Id);
            Assert.Same(d, toc[2]);
            Assert.Same(c, toc.Find("c.xml"));
            Assert.Equal(4, toc.NextId());
        }
    }
}
