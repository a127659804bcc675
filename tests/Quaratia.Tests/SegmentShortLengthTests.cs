using irxv;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's point-to-segment measure: only a segment within 1e-05 by Manhattan length counts as a point.
    public class SegmentShortLengthTests
    {
        [Fact]
        public void ASegmentLongerThanTheToleranceByManhattanLengthIsMeasuredAlong()
        {
            // 8.5e-06 long in a straight line, 1.2e-05 by Manhattan length; each axis is within
            // 1e-05, so its dot product is 0 and the foot is the start, as C's LineSegment gives.
            var segment = new rrKG.CrKq(new srxh(0, 0), new srxh(6e-06, 6e-06)) { Point = new srxh(3e-06, 3e-06) };

            Assert.Equal(0d, segment.cnZ6(), 6);
        }
    }
}
