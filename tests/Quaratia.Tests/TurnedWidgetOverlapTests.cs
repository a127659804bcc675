using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Box selection, hit areas and redraw of turned widgets (SxqM.MChw, as a widget's hit rects meet a dragged area):
    // a turned widget meets a rect only where its turned outline does, and two shapes are apart as soon as an edge of
    // either one has the other wholly beyond it.
    public class TurnedWidgetOverlapTests
    {
        [Fact]
        public void ARectMeetsATurnedBarOnlyWhereItsTurnedOutlineIs()
        {
            // A 100 x 10 bar about (50, 50), turned 30 degrees: its right end dips to (93.3, 75),
            // its top right corner is at (95.8, 70.7).
            var bar = new SxqS.SxqM(new gxqi.Qxqy(0, 45, 100, 10), new Vector2D(50, 50), 30);

            // Inside the box the bar had before turning, but off the turned bar.
            var offTheTurnedBar = new gxqi.Qxqy(88, 48, 4, 4);
            Assert.False(bar.MChw(offTheTurnedBar));
            Assert.True(new SxqS.SxqM(new gxqi.Qxqy(0, 45, 100, 10), new Vector2D(50, 50), 0).MChw(offTheTurnedBar));

            // Over the dipped right end.
            Assert.True(bar.MChw(new gxqi.Qxqy(80, 65, 10, 10)));

            // Beyond the top right corner: no edge of the bar has this rect wholly beyond it, only the
            // rect's own left edge (x = 97) has the whole bar beyond it.
            Assert.False(bar.MChw(new gxqi.Qxqy(97, 60, 13, 20)));
        }
    }
}
