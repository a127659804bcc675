using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Near-equality of sizes and numbers: a difference within the tolerance is equal, one at the tolerance is not
    // (strictly less, as the readable NumberExtensions.IsNear/IsZero and build B's MathExtensions.IsClose compare).
    public class ToleranceBoundaryTests
    {
        [Fact]
        public void ADifferenceOfExactlyTheToleranceIsNotClose()
        {
            Assert.False(new xrnm.wrnp(0d, 1d) == new xrnm.wrnp(1e-05, 1d));
            Assert.True(new xrnm.wrnp(0d, 1d) == new xrnm.wrnp(5e-06, 1d));
            Assert.False(MathUtil.IsZero(1e-05));
            Assert.False(MathUtil.AreClose(double.PositiveInfinity, double.PositiveInfinity));
        }

        // Clamping an index to a range that is empty (no panel states: 0 to -1) gives the lower bound, as the
        // readable NumberExtensions.Clamp and build B's MathExtensions.Clamp do at the dynamic panel's twin sites.
        [Fact]
        public void ClampingToAnEmptyRangeGivesTheLowerBound()
        {
            Assert.Equal(0, MathUtil.Clamp(0, 0, -1));
            Assert.Equal(10d, MathUtil.Clamp(20d, 10d, 0d));
            Assert.Equal(3, MathUtil.Clamp(3, 1, 5));
        }
    }
}
