using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Colour swatch grid and opacity picker: a colour is blended toward white or black by a fraction, alpha included.
    public class ColorBlendTests
    {
        private static (int, int, int, int) Argb(NxAU color)
        {
            return (color.A, color.R, color.OmoQ(), color.B);
        }

        [Fact]
        public void TintsMoveTowardWhiteShadesTowardBlackAndAlphaBlendsToo()
        {
            var red = NxAU.Um7F(255, 0, 0);
            Assert.Equal((255, 255, 128, 128), Argb(red.imoM(NxAU.gmHA(), 0.5)));
            Assert.Equal((255, 170, 0, 0), Argb(red.imoM(NxAU.Black, 0.333)));
            Assert.Equal(Argb(red), Argb(red.imoM(NxAU.Black, 0)));

            // A fully transparent colour reaches halfway to an opaque one.
            var clear = NxAU.zm78(0, 0, 0, 255);
            Assert.Equal((128, 128, 0, 128), Argb(clear.imoM(red, 0.5)));
        }
    }
}
