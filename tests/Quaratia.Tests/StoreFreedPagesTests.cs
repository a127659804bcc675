using System.IO;
using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Save document: the paged store gives a replaced or deleted item's pages back to its free pages.
    public class StoreFreedPagesTests
    {
        private static void Write(GVD.dVe store, string name)
        {
            // 5000 bytes take two pages.
            using (var item = store.sC5h(new[] { name }))
                item.Write(new byte[5000], 0, 5000);
        }

        [Fact]
        public void SavingAnItemAgainAndAgainDoesNotGrowTheFile()
        {
            var stream = new MemoryStream();
            var store = new GVD.dVe(stream, Quaratia.IO.AccessMode.Write);
            Write(store, "page.xml");
            long length = stream.Length;

            for (int i = 0; i < 300; i++)
                Write(store, "page.xml");

            Assert.Equal(length, stream.Length);
        }

        [Fact]
        public void DeletingAnItemFreesItsPages()
        {
            var stream = new MemoryStream();
            var store = new GVD.dVe(stream, Quaratia.IO.AccessMode.Write);
            Write(store, "page.xml");

            store.Delete(new[] { "page.xml" });

            // Every page but the header's page 0 is free again.
            Assert.Equal(stream.Length / 4096 - 1, store.Header.Heap.Ranges.Sum(r => r.gTby));
        }
    }
}
