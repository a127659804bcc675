using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's jHD.I2EZ leaves out the items the second sequence holds, as build A's mVap.EVkH and
    // build C's zgc.jTun do at the same callers (the tree filter's hidden rows, the ids still to add).
    public class SequenceExceptTests
    {
        [Fact]
        public void TheItemsOfTheSecondAreLeftOut()
        {
            var left = FHt.jHD.I2EZ(new[] { "a", "b", "c" }, new[] { "b", "d" });

            Assert.Equal(new[] { "a", "c" }, left.ToArray());
        }
    }
}
