using System;
using czA;
using Quaratia.Platform.ObjectPersistanceContext;
using Xunit;

namespace Quaratia.Tests
{
    // Masters, making a new master: the document's entry for a package of the master type is a master entry
    // (czA.DzH), which callers cast to set and read the master's behaviour; a page's entry stays a plain one.
    public class NewMasterEntryTests
    {
        private sealed class Document : wxsG.ixs8
        {
            public Document() : base(Guid.NewGuid(), Guid.NewGuid())
            {
            }

            public override string TypeName => nameof(Document);
        }

        [Fact]
        public void AMastersEntryKeepsItsBehaviour()
        {
            var document = new Document();
            Guid masterId = Guid.NewGuid(), pageId = Guid.NewGuid();

            document.Am0W(masterId, wxDc.FxDB.bJku(2338), "Master 1");
            document.Am0W(pageId, wxDc.FxDB.bJku(13500), "Page 1");

            var master = Assert.IsType<DzH>(document.Wm04(masterId));
            master.dsz6(MasterMode.Background);
            Assert.True(((DzH)document.Wm04(masterId)).MszA());
            Assert.Equal(masterId, master.PackageId);
            Assert.IsNotType<DzH>(document.Wm04(pageId));
        }
    }
}
