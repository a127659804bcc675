using System;
using Xunit;

namespace Quaratia.Tests
{
    // Opening an older file: a package keeps the version of the file it was read from once the load has ended, so
    // its objects' conversions of older data (and the import of an older package) see that version, not the
    // current one; a package never loaded or saved reports the current version.
    public class PackageFileVersionTests
    {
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
        public void APackageKeepsTheVersionOfTheFileItWasLoadedFrom()
        {
            var page = new Page();
            var item = new Item(page);
            var fileVersion = new fXY.SXF(8, 0, 0, 0);

            page.AttachStoredData(new Wzu.ezq(new zzz.yzm(null, fileVersion), page));
            page.AttachStoredData(null);

            Assert.True(page.LmsG() == fileVersion);
            Assert.True(item.LmsG() == fileVersion);
            Assert.True(new Page().LmsG() == iNq.lN7.TTb0());
        }
    }
}
