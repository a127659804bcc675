using nxAg;
using QxQ9;
using Xunit;

namespace Quaratia.Tests
{
    // Build C's gradient stop (QxQ9.WxQE.DmA1) takes offsets as equal only when they are less than 0.01 apart, as
    // its first-commit twin A's DAl5.tAl8 (IsNear, strict) and the readable GradientStop.Equals (AreClose) do.
    public class GradientStopNearOffsetTests
    {
        [Fact]
        public void StopsAHundredthApartAreNotEqual()
        {
            var red = NxAU.Um7F(255, 0, 0);

            Assert.False(new WxQE(0, red).Equals(new WxQE(0.01, red)));
            Assert.True(new WxQE(0, red) != new WxQE(0.01, red));
        }
    }
}
