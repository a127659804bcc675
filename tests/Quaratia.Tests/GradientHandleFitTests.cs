using System.Linq;
using Gx7D;
using Jx7p;
using nxAg;
using QxQ9;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Gradient fills, editing a gradient on the canvas (the gradient edit mode fits the fill before it shows the handles):
    // the handles move to the first and last colour stops and the stops are spread over 0 to 1 again, so the fill looks the
    // same; a radial gradient's second radius grows or shrinks with the first. Stops all at one place leave the fill alone.
    public class GradientHandleFitTests
    {
        private static void AssertPoint(double x, double y, Vector2D point)
        {
            Assert.Equal(x, point.X, 9);
            Assert.Equal(y, point.Y, 9);
        }

        [Fact]
        public void HandlesMoveToTheOuterStopsAndTheStopsSpreadOverTheWholeRamp()
        {
            NxAU red = NxAU.Um7F(255, 0, 0), white = NxAU.Um7F(255, 255, 255), blue = NxAU.Um7F(0, 0, 255);

            var linear = new LinearGradient(new Vector2D(0.5, 0), new Vector2D(0.5, 1));
            linear.cmAO(new[] { new WxQE(0.25, red), new WxQE(0.5, white), new WxQE(0.75, blue) });
            linear.DCxH();
            AssertPoint(0.5, 0.25, linear.Center);
            AssertPoint(0.5, 0.75, linear.ImAi());
            Assert.Equal(new[] { 0, 0.5, 1 }, linear.DmA4().Select(stop => stop.umAQ()));
            Assert.Equal(new[] { red, white, blue }, linear.DmA4().Select(stop => stop.Color));

            // Centre, end of the first radius, end of the second: stops 0.2 to 0.6 take the radii down to 0.4 of theirs.
            var radial = new ThreePointGradient(new Vector2D(0.5, 0.5), new Vector2D(1, 0.5), new Vector2D(0.5, 0));
            radial.cmAO(new[] { new WxQE(0.2, red), new WxQE(0.6, blue) });
            radial.DCxH();
            AssertPoint(0.6, 0.5, radial.Center);
            AssertPoint(0.8, 0.5, radial.ImAi());
            AssertPoint(0.6, 0.3, radial.ThirdPoint);
            Assert.Equal(new[] { 0.0, 1.0 }, radial.DmA4().Select(stop => stop.umAQ()));

            var flat = new LinearGradient(new Vector2D(0, 0), new Vector2D(1, 0));
            flat.cmAO(new[] { new WxQE(0.4, red), new WxQE(0.4, blue) });
            flat.DCxH();
            AssertPoint(0, 0, flat.Center);
            AssertPoint(1, 0, flat.ImAi());
            Assert.Equal(new[] { 0.4, 0.4 }, flat.DmA4().Select(stop => stop.umAQ()));
        }
    }
}
