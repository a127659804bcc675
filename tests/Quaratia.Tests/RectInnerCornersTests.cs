using Xunit;

namespace Quaratia.Tests
{
    // Build B's rect DrxM.prxs has, besides its outer corners, the corners of the last pixel column and row inside it
    // (build A's first-commit Geometry.Rect InnerTopRight, InnerBottomLeft, InnerBottomRight and InnerMiddleRight):
    // B's one-pixel edge lines (iBb.LBV.OnPaint, eVe.AVr row separators) run from them, stretched by 1 to the corner.
    public class RectInnerCornersTests
    {
        [Fact]
        public void InnerCornersLieOnTheLastPixelInside()
        {
            var rect = new DrxM.prxs(10d, 20d, 30d, 40d);
            Assert.Equal(new[] { 39d, 20d }, new[] { rect.dc7A().X, rect.dc7A().Y });
            Assert.Equal(new[] { 10d, 59d }, new[] { rect.qc7s().X, rect.qc7s().Y });
            Assert.Equal(new[] { 39d, 59d }, new[] { rect.yc79().X, rect.yc79().Y });
            Assert.Equal(new[] { 39d, 40d }, new[] { rect.Vc7o().X, rect.Vc7o().Y });
            Assert.Equal(new[] { 40d, 60d }, new[] { rect.YFWe().X, rect.YFWe().Y });
        }

        // sc7d and kc7J are B's twins of C's fWym and RWyv (Mki.T7cu / ElementConnect.XhW7 draw the bottom and right
        // border lines at them; A's Rect.InnerBottom and InnerRight).
        [Fact]
        public void LastRowAndColumnLieInside()
        {
            var rect = new DrxM.prxs(10d, 20d, 30d, 40d);
            Assert.Equal(new[] { 59d, 39d }, new[] { rect.sc7d(), rect.kc7J() });
        }
    }
}
