using rxAc;
using Xunit;

namespace Quaratia.Tests
{
    // Vector shapes: straight edges snap to whole pixels; an edge half-way between two pixels goes
    // toward the shape's centre in a border box and away from it otherwise.
    public class EdgePixelSnapTests
    {
        [Fact]
        public void NearlyWholeEdgesRoundToTheNearestPixelAndHalfWayEdgesFollowTheBoxModel()
        {
            // Arguments as the shape code passes them: coordinate, centre, offset, border box.
            Assert.Equal(26, PathData.SnapRadius(25.95, 20, 0, true), 6);
            Assert.Equal(5, PathData.SnapRadius(5.05, 20, 0, true), 6);

            Assert.Equal(6, PathData.SnapRadius(5.5, 20, 0, true), 6);
            Assert.Equal(25, PathData.SnapRadius(25.5, 20, 0, true), 6);

            Assert.Equal(5, PathData.SnapRadius(5.5, 20, 0, false), 6);
            Assert.Equal(26, PathData.SnapRadius(25.5, 20, 0, false), 6);
        }
    }
}
