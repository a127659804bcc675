using Gx7D;
using gxAW;
using gxqi;
using nxAg;
using QxQ9;
using Xunit;

namespace Quaratia.Tests
{
    // A linear gradient's shader for a rect takes the rect moved to the origin (WWyQ), as build A's callers take
    // Rect.AtOrigin (mA4m) at the same sites, e.g. A's Myu2.6.cs:202 where C's Rcs.7.cs:211 calls WWyQ.
    public class GradientShaderBoundsTests
    {
        [Fact]
        public void TheShaderBoxIsTheRectMovedToTheOrigin()
        {
            var gradient = new LinearGradient(new WxQE(0, NxAU.Um7F(255, 0, 0)), new WxQE(1, NxAU.Um7F(0, 0, 255)));

            var shader = (VxAD)gradient.aCxG(new Qxqy(20, 30, 40, 50));

            Assert.Equal(new Qxqy(0, 0, 40, 50), shader.km7k().RCh7());
        }
    }
}
