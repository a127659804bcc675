using Quaratia.Platform;
using Strokes;
using Xunit;

namespace Quaratia.Tests
{
    // SVG import: a border's dash pattern, in border widths, becomes the nearest of the program's line styles.
    public class LineStyleFromDashPatternTests
    {
        [Fact]
        public void ADashPatternPicksTheNearestLineStyleAndNoGapOrNoDashIsSolidOrNone()
        {
            Assert.Equal(LineStyle.ShortDash, StrokePen.GuessLineStyle(new double[] { 3, 1 }));
            Assert.Equal(LineStyle.LongDash, StrokePen.GuessLineStyle(new double[] { 16, 8 }));
            Assert.Equal(LineStyle.MediumDash, StrokePen.GuessLineStyle(new double[] { 9, 5 }));
            Assert.Equal(LineStyle.DashDot, StrokePen.GuessLineStyle(new double[] { 9, 4, 2, 4 }));
            Assert.Equal(LineStyle.Dot, StrokePen.GuessLineStyle(new double[] { 1, 1 }));

            Assert.Equal(LineStyle.Solid, StrokePen.GuessLineStyle(null));
            Assert.Equal(LineStyle.Solid, StrokePen.GuessLineStyle(new double[] { 4, 0 }));
            Assert.Equal(LineStyle.None, StrokePen.GuessLineStyle(new double[] { 0, 3 }));
        }
    }
}
