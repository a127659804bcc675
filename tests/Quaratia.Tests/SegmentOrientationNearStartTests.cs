using irxv;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's segment (Graphs.Segments.Segment): a point within 1e-05 of the start lies on the segment, as the other builds' cross product is 0 for a near-zero vector.
    public class SegmentOrientationNearStartTests
    {
        [Fact]
        public void APointWithinTheToleranceOfTheStartIsOnTheSegment()
        {
            var segment = new Graphs.Segments.Segment(new srxh(0, 0), new srxh(1000, 0)) { Point = new srxh(5e-06, -5e-06) };

            Assert.Equal(0, segment.Orientation);
        }
    }
}
