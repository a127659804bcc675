using Xunit;

namespace Quaratia.Tests
{
    // Margins and paddings (Quaratia.Platform.Thickness): two thicknesses are equal when each edge differs by less than 1e-05, as A's BoundingBox and C's RectD compare.
    public class ThicknessToleranceTests
    {
        [Fact]
        public void AnEdgeThatDiffersByTheWholeToleranceMakesTheThicknessesDiffer()
        {
            var zero = new Quaratia.Platform.Thickness(0d);

            Assert.False(zero == new Quaratia.Platform.Thickness(0d, 0d, 0d, 1e-05));
            Assert.True(zero == new Quaratia.Platform.Thickness(0d, 0d, 0d, 9e-06));
        }
    }
}
