using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Colour picker swatches: neighbouring hues either side of a colour (wrapping past red), with lighter shades of a dark colour and darker shades of a light one.
    public class ColorSwatchSuggestionsTests
    {
        private static (int, int, int) Rgb(NxAU color)
        {
            return (color.R, color.OmoQ(), color.B);
        }

        [Fact]
        public void NeighbourHuesWrapPastRedAndShadesStopAtFullBrightness()
        {
            var red = NxAU.Um7F(255, 0, 0);
            NxAU[] neighbours = red.nmoW(0.12);
            Assert.Equal((255, 0, 184), Rgb(neighbours[0]));
            Assert.Equal((255, 184, 0), Rgb(neighbours[1]));

            NxAU[] darker = red.rmom(0.1);
            Assert.Equal((230, 0, 0), Rgb(darker[0]));
            Assert.Equal((204, 0, 0), Rgb(darker[1]));

            // A dark dusky red gets lighter shades a quarter and a half brighter, the second held at full brightness.
            NxAU[] lighter = NxAU.Um7F(140, 70, 70).bmos(0.25);
            Assert.Equal((204, 102, 102), Rgb(lighter[0]));
            Assert.Equal((255, 128, 128), Rgb(lighter[1]));
        }
    }
}
