using System;
using System.Reflection;
using Xunit;

namespace Quaratia.Tests
{
    // Pages (build B's E92.f9C): fg3Y and ng3I attach a style or view-set handler, jg3n and Wg3E detach it, as the
    // first-commit callers use them (BNr/nNy.4.cs detaches with jg3n/Wg3E from the old page and attaches with
    // ng3I/fg3Y to the new one; hxG/Vxq.cs, hxY/Lxi.cs and sQP/HQ4.10.cs likewise). The code that raises the two
    // events (f9C.2.cs) is not in the build yet, so the handler lists are read directly.
    public class PageHandlerAttachTests
    {
        private static object Handlers(E92.f9C page, string name)
        {
            return typeof(E92.f9C).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        [Fact]
        public void Fg3YAttachesAStyleHandlerAndJg3nDetachesIt()
        {
            var page = new P9J.f9o(Guid.NewGuid(), Guid.NewGuid());
            EventHandler<u7n.R7b<Quaratia.Constants.PName>> handler = (sender, e) => { };
            page.fg3Y(handler);
            Assert.NotNull(Handlers(page, "styleChanged"));
            page.jg3n(handler);
            Assert.Null(Handlers(page, "styleChanged"));
        }

        [Fact]
        public void Ng3IAttachesAViewSetHandlerAndWg3EDetachesIt()
        {
            var page = new P9J.f9o(Guid.NewGuid(), Guid.NewGuid());
            EventHandler<V56.i5U<int>> handler = (sender, e) => { };
            page.ng3I(handler);
            Assert.NotNull(Handlers(page, "viewSetChanged"));
            page.Wg3E(handler);
            Assert.Null(Handlers(page, "viewSetChanged"));
        }
    }
}
