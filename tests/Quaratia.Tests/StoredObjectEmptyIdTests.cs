using System;
using Xunit;

namespace Quaratia.Tests
{
    // A stored object made with an empty id is refused with the exception its first-commit twins throw there (A's
    // RORG and B's pryg: InvalidOperationException), since equality, hashing and ordering rely on distinct ids.
    public class StoredObjectEmptyIdTests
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
            public Item(gzw.qzn owner, Guid id) : base(owner, id)
            {
            }

            public override string TypeName => nameof(Item);
        }

        [Fact]
        public void AnEmptyIdIsRefusedAsItsTwinsRefuseIt()
        {
            var page = new Page();

            Assert.Throws<InvalidOperationException>(() => new Item(page, Guid.Empty));
        }
    }
}
