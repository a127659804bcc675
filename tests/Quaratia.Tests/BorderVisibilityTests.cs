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
    // Widget borders (a shape's border pen, checked before the border is drawn): a border is skipped when its pen draws
    // nothing, that is with no width, a fully transparent colour or a dash pattern without dashes; a faint, thin or
    // dotted border and a gradient border are drawn.
    public class BorderVisibilityTests
    {
        [Fact]
        public void ABorderIsSkippedOnlyWithoutWidthColourOrDashes()
        {
            NxAU black = NxAU.Um7F(0, 0, 0);
            Assert.False(new StrokePen(black, 1).IsInvisible());
            Assert.False(new StrokePen(NxAU.zm78(1, 0, 0, 0), 0.5, AxDashStyle.Dot).IsInvisible());
            var stops = new[] { new WxQE(0, NxAU.Um7F(255, 0, 0)), new WxQE(1, black) };
            var gradient = new VxAD((IPointQuad)new gxqi.Qxqy(0, 0, 100, 50), stops, new[] { new Vector2D(0, 0), new Vector2D(1, 0) });
            Assert.False(new StrokePen(gradient, 2).IsInvisible());

            Assert.True(new StrokePen(black, 0).IsInvisible());
            Assert.True(new StrokePen(black, -2).IsInvisible());
            Assert.True(new StrokePen(NxAU.zm78(0, 0, 0, 0), 3).IsInvisible());
            var noDashes = new StrokePen(black, 1) { DashStyle = AxDashStyle.Custom, DashPattern = new double[0] };
            Assert.True(noDashes.IsInvisible());
        }
    }
}
