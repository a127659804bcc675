using System.IO;
using Xunit;

namespace Quaratia.Tests
{
    // Save document (build C's paged store GVD.dVe, as build A's rINE.fING.qINn and build B's Kf3.vfG.S259 delete):
    // deleting a path takes the item of that name, or else the group of that name with everything below it,
    // with or without recurse, and groups left empty on the way up go too.
    public class StoreDeleteGroupTests
    {
        private static void Write(GVD.dVe store, params string[] path)
        {
            using (var item = store.sC5h(path))
                item.Write(new byte[10], 0, 10);
        }

        private static bool Exists(GVD.dVe store, params string[] path)
        {
            return store.sTgl(new VV5.HVg(path));
        }

        [Fact]
        public void DeleteTakesTheItemElseTheGroupAndDropsEmptiedGroups()
        {
            var store = new GVD.dVe(new MemoryStream(), Quaratia.IO.AccessMode.Write);
            Write(store, "p", "g", "one");
            Write(store, "p", "two");
            Write(store, "q", "r", "only");
            Write(store, "s", "same");
            Write(store, "s", "same", "inner");

            store.Delete(new[] { "p", "g" }, false);
            store.Delete(new[] { "q", "r", "only" }, false);
            store.Delete(new[] { "s", "same" }, true);

            Assert.False(Exists(store, "p", "g", "one"));
            Assert.True(Exists(store, "p", "two"));
            Assert.False(Exists(store, "q"));
            Assert.False(store.BTgb(new VV5.HVg(new[] { "s", "same" })));
            Assert.True(Exists(store, "s", "same", "inner"));
        }
    }
}
