using nIFf;
using pIcB;
using Xunit;

namespace Quaratia.Tests
{
    // Project store (paged file): freed pages join into ranges, and the lowest free page is handed out first.
    public class FreePageHeapTests
    {
        [Fact]
        public void AdjacentPagesJoinAndTheLowestIsTakenFirst()
        {
            var free = new PageRangeList();
            free.Add(20);
            free.Add(5);
            free.Add(6);
            free.Add(7);
            Assert.Equal(new[] { new KIFQ(20, 1), new KIFQ(5, 3) }, free.RangesArray);

            Assert.Equal(5, free.TakeFirst());
            Assert.Equal(new[] { new KIFQ(20, 1), new KIFQ(6, 2) }, free.RangesArray);
            free.Add(5);
            Assert.Equal(new[] { new KIFQ(20, 1), new KIFQ(5, 3) }, free.RangesArray);
        }
    }
}
