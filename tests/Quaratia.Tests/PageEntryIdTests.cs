using System;
using Xunit;

namespace Quaratia.Tests
{
    // Opening a page, a master or the page an object sits on: the callers find the document's entry for a page by
    // the page's WCEd (and an object's, which is its page's); a new master or page is given its entry's key as its
    // package id (RMZ.14, Okplh.zRR), so that is what WCEd must give, not the page's own id.
    public class PageEntryIdTests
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

        private sealed class Item : pxsC.gxsT
        {
            public Item(gzw.qzn owner) : base(owner)
            {
            }

            public override string TypeName => nameof(Item);
        }

        [Fact]
        public void APageAndItsObjectsFindThePagesEntry()
        {
            var document = new Document();
            var key = Guid.NewGuid();
            document.Am0W(key, wxDc.FxDB.bJku(13500), "Page 1");
            var page = new Page();
            page.hmMk(key);
            page.SmMg(document);
            var item = new Item(page);

            Assert.Equal(key, page.WCEd());
            Assert.Equal(key, item.WCEd());
            Assert.Equal("Page 1", document.Wm04(page.WCEd()).rmhH());
        }
    }
}
