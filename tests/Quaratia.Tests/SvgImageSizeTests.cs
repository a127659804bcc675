using SvgImport;
using Xunit;

namespace Quaratia.Tests
{
    // Insert an SVG image: its size comes from width and height, else the view box, else a 200 x 200 default.
    public class SvgImageSizeTests
    {
        [Fact]
        public void AMissingSideCopiesTheOtherAndNoSizeFallsBackToTheViewBoxThenTheDefault()
        {
            var wideOnly = new SvgImage { Width = 80 }.GetSize();
            Assert.Equal(80, wideOnly.Width);
            Assert.Equal(80, wideOnly.Height);

            var boxed = new SvgImage { ViewBox = new gxqi.Qxqy(0, 0, 30, 40) };
            Assert.Equal(30, boxed.GetSize().Width);
            Assert.Equal(40, boxed.GetSize().Height);
            Assert.True(boxed.IsSizeDefined);

            var bare = new SvgImage();
            Assert.Equal(200, bare.GetSize().Width);
            Assert.False(bare.IsSizeDefined);
        }
    }
}
