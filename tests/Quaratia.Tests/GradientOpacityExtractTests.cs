using System.Linq;
using Gx7D;
using GxQJ;
using LxQh;
using nxAg;
using QxQ9;
using uxQY;
using Xunit;

namespace Quaratia.Tests
{
    // Drawing a gradient fill with see-through stops: the fill's opacity is the most opaque stop's, and each stop of
    // the copy takes its alpha divided by that opacity, as build A's zAl0.aFNZ and build B's WrVD.gFQt do.
    public class GradientOpacityExtractTests
    {
        [Fact]
        public void TheCopysStopAlphasAreTheStopAlphasDividedByTheLargestOpacity()
        {
            var gradient = new LinearGradient(new WxQE(0, NxAU.zm78(128, 255, 0, 0)), new WxQE(1, NxAU.zm78(64, 0, 0, 255)));

            double opacity = new ExQF(gradient).Evaluate(out NxQk copy);

            Assert.Equal(128 / 255.0, opacity, 6);
            Assert.Equal(new[] { 255, 255 }, ((JxQc)copy).DmA4().Select(stop => stop.Color.A).ToArray());
            Assert.Equal(new[] { 128, 64 }, gradient.DmA4().Select(stop => stop.Color.A).ToArray());
        }
    }
}
