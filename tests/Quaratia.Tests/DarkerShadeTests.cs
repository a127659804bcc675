using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Darker shade of a colour (the annotation highlight pen): HSL lightness drops by the amount, floored at black, keeping hue, saturation and alpha.
    public class DarkerShadeTests
    {
        private static (int, int, int, int) Argb(NxAU color)
        {
            return (color.A, color.R, color.OmoQ(), color.B);
        }

        [Fact]
        public void LightnessDropsWhileHueAndAlphaStayAndPinksWrapRoundTheHueCircle()
        {
            // Orange at lightness 0.5 and full saturation: 0.4 gives red 0.8 and green half of it.
            Assert.Equal((200, 204, 102, 0), Argb(NxAU.zm78(200, 255, 128, 0).Um77(0.1)));

            // Red above blue gives a hue below zero, which comes back round to a pink.
            Assert.Equal((255, 204, 0, 102), Argb(NxAU.Um7F(255, 0, 128).Um77(0.1)));

            Assert.Equal((255, 102, 102, 102), Argb(NxAU.Im7V(128).Um77(0.1)));
            Assert.Equal((255, 0, 0, 0), Argb(NxAU.Um7F(255, 128, 0).Um77(0.6)));
        }
    }
}
