using System.Drawing;
using System.Drawing.Drawing2D;
using mxjo;
using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Drawing with Windows Forms and saving colours: a colour becomes a GDI colour and a packed 0xAARRGGBB number, alpha included, and back; only a solid GDI brush becomes a solid fill.
    public class GdiColorConversionTests
    {
        private static (int, int, int, int) Argb(NxAU color)
        {
            return (color.A, color.R, color.OmoQ(), color.B);
        }

        [Fact]
        public void ChannelsKeepTheirPlacesThroughGdiAndThePackedNumber()
        {
            var color = NxAU.zm78(128, 10, 20, 30);
            Assert.Equal(unchecked((int)0x800A141E), color.rm7e());
            Assert.Equal((128, 10, 20, 30), Argb(NxAU.Um7f(color.rm7e())));
            Assert.Equal((255, 0x33, 0x66, 0x99), Argb(NxAU.vm72(0xFF336699)));

            Color gdi = color.ABs0();
            Assert.Equal((128, 10, 20, 30), ((int)gdi.A, (int)gdi.R, (int)gdi.G, (int)gdi.B));
            Assert.Equal((128, 10, 20, 30), Argb(gdi.JBsm()));

            using (var solid = new SolidBrush(Color.FromArgb(64, 200, 100, 50)))
            using (var hatch = new HatchBrush(HatchStyle.Cross, Color.Red))
            {
                var fill = Assert.IsType<bxAi.MxAy>(((object)solid).LBsT());
                Assert.Equal((64, 200, 100, 50), Argb(fill.Color));
                Assert.Null(((object)hatch).LBsT());
            }
        }
    }
}
