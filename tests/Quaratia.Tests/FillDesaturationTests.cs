using System.Linq;
using bxAi;
using gxAW;
using nxAg;
using nxqb;
using QxQ9;
using Quaratia.Platform;
using Strokes;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Faded drawing (the desaturating surface, a pen's WithOpacity): a fill's colour and each gradient stop lose saturation toward luminance grey.
    public class FillDesaturationTests
    {
        private static (int, int, int, int) Argb(NxAU color)
        {
            return (color.A, color.R, color.OmoQ(), color.B);
        }

        [Fact]
        public void SolidAndGradientFillsFadeTowardGreyAndFactorOneKeepsTheFill()
        {
            // Saturation 0: every channel takes the luminance weights, 255 * 0.3086 = 78 for red.
            var solid = new MxAy(NxAU.zm78(200, 255, 0, 0));
            Assert.Equal((200, 78, 78, 78), Argb(solid.xm7O(0).Color));
            Assert.Same(solid, solid.xm7O(1));

            // Half way: red keeps 255 * (0.1543 + 0.5) and the other channels get 255 * 0.1543.
            var stops = new[] { new WxQE(0.25, NxAU.Um7F(255, 0, 0)), new WxQE(1, NxAU.Um7F(0, 0, 255)) };
            var gradient = new VxAD((IPointQuad)new gxqi.Qxqy(0, 0, 100, 50), stops, new[] { new Vector2D(0, 0), new Vector2D(1, 0) });
            var faded = (VxAD)gradient.xm7O(0.5);
            var fadedStops = faded.cm7K().ToList();
            Assert.Equal(new[] { 0.25, 1 }, fadedStops.Select(stop => stop.umAQ()));
            Assert.Equal((255, 166, 39, 39), Argb(fadedStops[0].Color));
            Assert.Equal((255, 10, 10, 137), Argb(fadedStops[1].Color));
            Assert.Equal(gradient.jm7l, faded.jm7l);

            var pen = new StrokePen(NxAU.Um7F(255, 0, 0), 2, AxDashStyle.Dash);
            var fadedPen = pen.WithOpacity(0);
            Assert.Equal((255, 78, 78, 78), Argb(fadedPen.Color));
            Assert.Equal(2, fadedPen.Width);
            Assert.Equal(AxDashStyle.Dash, fadedPen.DashStyle);
        }
    }
}
