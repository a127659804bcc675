using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Drawing a line or a connector (SxqM.MWyp, as the line widget and the connector's hit box call it): the widget's
    // box lies along the segment, as long as the segment and area / length thick, turned to the segment's angle and
    // moved off the line by (startOffset + endOffset) / (2 length) along its normal.
    public class LineWidgetBoxTests
    {
        [Fact]
        public void ABoxLiesAlongTheSegmentAtItsAngleAndMovesOffItByTheOffsets()
        {
            // A line drawn from (0, 0) to (30, 40): 50 long, no thickness, centred on (15, 20), turned atan(4 / 3).
            SxqS.SxqM line = SxqS.SxqM.MWyp(new Vector2D(0, 0), new Vector2D(30, 40), 0, 1);
            Assert.Equal(new gxqi.Qxqy(-10, 20, 50, 0), line.RCh7());
            Assert.Equal(53.130102, line.Rotation, 5);
            Assert.Equal(0, (line.eChK() - new Vector2D(0, 0)).Length(), 9);
            Assert.Equal(0, (line.yChj() - new Vector2D(30, 40)).Length(), 9);

            // Area 40 over a length of 10 gives a thickness of 4; offsets summing to -80 put the box's middle
            // 80 / (2 * 10) = 4 below the line, so it spans 2 to 6 below it.
            SxqS.SxqM band = SxqS.SxqM.MWyp(new Vector2D(0, 0), new Vector2D(10, 0), 40, 1, -20, -60);
            Assert.Equal(new gxqi.Qxqy(0, 2, 10, 4), band.RCh7());
            Assert.Equal(0, band.Rotation, 9);
        }
    }
}
