using System;
using AxaR;
using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Imported drawing: a text line's colour attribute is read as '#' hex, rgb()/rgba() or a name.
    public class ColorAttributeTextTests
    {
        [Theory]
        [InlineData("#12345")]
        [InlineData("rgb(1, x, 3)")]
        public void MalformedHexOrRgbTextThrows(string text)
        {
            Assert.Throws<ArgumentException>(() => nxa6.hWac(text, out NxAU color));
        }

        [Fact]
        public void EightDigitHexIsNotAForm()
        {
            Assert.Throws<ArgumentException>(() => nxa6.hWac("#80ff0000", out NxAU color));
        }

        [Fact]
        public void PercentagesScaleBy2_56AndFractionsBy256AlphaToo()
        {
            NxAU color;
            Assert.True(nxa6.hWac("rgba(10%, 0.5, 0, 0.1)", out color));
            Assert.Equal((25, 25, 128, 0), (color.A, color.R, color.OmoQ(), color.B));
        }
    }
}
