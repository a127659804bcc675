using bxAi;
using ColorTransforms;
using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Image box placeholder: its solid colours are put through the image's colour adjustment, alpha kept and channels clamped, unless the adjustment is off.
    public class ImagePlaceholderFilterTests
    {
        private static (int, int, int, int) Argb(NxAU color)
        {
            return (color.A, color.R, color.OmoQ(), color.B);
        }

        // The image box passes "no filter" when its adjustment counts as identity.
        private static MxAy Fill(NxAU color, ImageColorTransform filter)
        {
            return MxAy.im7R(color, filter, filter.Im6a());
        }

        [Fact]
        public void GreyscaleAndBrightnessReachTheFillAndAnIdleAdjustmentLeavesIt()
        {
            // No saturation: the mountains' blue becomes its luminance grey, (22 * 0.3086 + 155 * 0.6094 + 213 * 0.082) = 118.7.
            var grey = new ImageColorTransform { On = true, ColorSaturation = 0 };
            Assert.Equal((255, 119, 119, 119), Argb(Fill(NxAU.Um7F(22, 155, 213), grey).Color));

            // Brightness adds a fifth of full scale; blue clamps and a half-transparent colour stays half transparent.
            var brighter = new ImageColorTransform { On = true, ColorBrightness = 0.2 };
            Assert.Equal((128, 51, 151, 255), Argb(Fill(NxAU.zm78(128, 0, 100, 255), brighter).Color));

            var off = new ImageColorTransform { On = false, ColorSaturation = 0 };
            Assert.Equal((255, 22, 155, 213), Argb(Fill(NxAU.Um7F(22, 155, 213), off).Color));
        }
    }
}
