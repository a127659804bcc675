using Xunit;

namespace Quaratia.Tests
{
    // Build B's rect DrxM.prxs scales about its own centre, as build A's first-commit Geometry.Rect.Scale does: the
    // dock marker's hit test (UK4.DockMarker.IsNearMarker) widens its one-unit-thick bounds threefold in place.
    // The * operator still multiplies location and size alike.
    public class RectScaleAboutCentreTests
    {
        [Fact]
        public void ScaleKeepsTheCentre()
        {
            var marker = new DrxM.prxs(100d, 50d, 1d, 40d).Scale(3d);
            Assert.Equal(new[] { 99d, 10d, 3d, 120d }, new[] { marker.X, marker.Y, marker.Width, marker.Height });
            Assert.True(marker.Contains(new irxv.srxh(99.5, 60d)));

            var product = new DrxM.prxs(100d, 50d, 1d, 40d) * 3d;
            Assert.Equal(new[] { 300d, 150d, 3d, 120d }, new[] { product.X, product.Y, product.Width, product.Height });
        }
    }
}
