using Xunit;

namespace Quaratia.Tests
{
    // Build A's mVap.lV7l(source, items) tells whether the source holds any of the items, as build C's
    // zgc.rTqk at the same caller (IsMasterFrameSelected / ElementConnect's uhWw) and as the top-level
    // list needs to refuse a layer that holds any listed object.
    public class SequenceContainsAnyTests
    {
        [Fact]
        public void OneHeldItemIsEnough()
        {
            Assert.True(eVaz.mVap.lV7l(new[] { 1, 2 }, new[] { 2, 3 }));
        }
    }
}
