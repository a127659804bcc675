using System;
using Xunit;

namespace Quaratia.Tests
{
    // Pages, a new page and the print / export menu label: a page's name is the one kept in the document's entry
    // for it (the new-page command names only the entry), so reading or renaming the page goes through that entry,
    // as build A's GOad.Name does; the document keeps its own name.
    public class PageNameEntryTests
    {
        private sealed class Document : wxsG.ixs8
        {
            public Document() : base(Guid.NewGuid(), Guid.NewGuid())
            {
            }

            public override string TypeName => nameof(Document);
        }

        private sealed class Page : gzw.qzn
        {
            public Page() : base(Guid.NewGuid(), Guid.NewGuid())
            {
            }

            public override string TypeName => nameof(Page);
        }

        [Fact]
        public void APageReadsAndRenamesItsEntrysName()
        {
            var document = new Document();
            document.Name = "Project";
            var page = new Page();
            page.SmMg(document);
            document.Am0W(page.PackageId, wxDc.FxDB.bJku(13500), "Page 1");

            Assert.Equal("Page 1", page.Name);
            page.Name = "Home";
            Assert.Equal("Home", document.Wm04(page.PackageId).rmhH());
            Assert.Equal("Project", document.Name);
        }
    }
}
