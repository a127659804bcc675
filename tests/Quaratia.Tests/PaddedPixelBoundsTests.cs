using Xunit;

namespace Quaratia.Tests
{
    // Shape bounds in whole pixels (build B's rect DrxM.prxs, padded as LrK2.ErKC asks): with pad, only an
    // edge that lands on an odd unit moves one unit outward, as build A's first-commit Rect.ToPixelBounds
    // and build C's Qxqy.lWMF have it; an edge kept just under an even unit stays where it is.
    public class PaddedPixelBoundsTests
    {
        [Fact]
        public void PaddingMovesOnlyOddEdgesOutward()
        {
            var odd = new DrxM.prxs(1d, 3d, 2d, 2d).wcj8(true);
            Assert.Equal(new[] { 0d, 2d, 4d, 4d }, new[] { odd.X, odd.Y, odd.Width, odd.Height });

            var nearEven = new DrxM.prxs(1.9999999, 3.9999999, 2d, 2d).wcj8(true);
            Assert.Equal(2d, nearEven.X, 5);
            Assert.Equal(4d, nearEven.Y, 5);
            Assert.Equal(2d, nearEven.Width, 5);
            Assert.Equal(2d, nearEven.Height, 5);
        }
    }
}
