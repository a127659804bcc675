using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Colour picker: a colour is shown as hue, saturation and value, and the picked values make the colour again.
    public class ColorPickerHsvTests
    {
        private static (int, int, int) Rgb(NxAU color)
        {
            return (color.R, color.OmoQ(), color.B);
        }

        [Fact]
        public void HueSaturationAndValueOfAColourMakeTheSameColourAgain()
        {
            var rose = NxAU.Um7F(200, 100, 100);
            Assert.Equal(0, rose.fmo8(), 6);
            Assert.Equal(0.5, rose.Gmo9(), 6);
            Assert.Equal(200 / 255d, rose.Value, 6);
            Assert.Equal((200, 100, 100), Rgb(NxAU.Bmo4(rose.fmo8(), rose.Gmo9(), rose.Value)));

            // Three quarters round the hue slider lies halfway from blue back to red.
            var violet = NxAU.Bmo4(0.75, 1, 1);
            Assert.Equal((128, 0, 255), Rgb(violet));
            Assert.Equal(0.75, violet.fmo8(), 6);
            Assert.Equal(1, violet.Gmo9(), 6);

            var grey = NxAU.Im7V(128);
            Assert.Equal(0, grey.Gmo9(), 6);
            Assert.Equal((128, 128, 128), Rgb(NxAU.Bmo4(grey.fmo8(), grey.Gmo9(), grey.Value)));
        }
    }
}
