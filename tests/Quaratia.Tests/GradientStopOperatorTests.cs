using nxAg;
using QxQ9;
using Xunit;

namespace Quaratia.Tests
{
    // Gradient stops in build C (QxQ9.WxQE): == and != compare as Equals does, colour and offset within 0.01, as the
    // readable twin ZenmeLix.Graphics.GradientStop does; the gradient editor finds a stop's handle with ==.
    public class GradientStopOperatorTests
    {
        [Fact]
        public void EqualStopsCompareEqualWithTheOperators()
        {
            var red = NxAU.Um7F(255, 0, 0);
            var stop = new WxQE(0.5, red);
            WxQE none = null;

            Assert.True(stop == new WxQE(0.504, red));
            Assert.False(stop != new WxQE(0.5, red));
            Assert.True(stop != new WxQE(0.5, NxAU.Um7F(0, 0, 255)));
            Assert.False(stop == none);
            Assert.True(none == null);
        }
    }
}
