using Quaratia.Events;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Canvas editing, snap while resizing: the edge named by the placement stays where it is and is
    // not pulled onto other shapes; only the other edge snaps.
    public class SnapHeldEdgeTests
    {
        [Fact]
        public void AHeldEdgeDoesNotSnapAndTheOtherEdgeStillDoes()
        {
            var snaps = new SnapEvaluation();
            using (snaps.TargetBake())
            {
                // Top 100, centre 125, bottom 150.
                snaps.Add(new gxqi.Qxqy(100, 100, 50, 50), false);
            }

            // Top 97 is 3 short of 100, but the top is held.
            var topNear = new gxqi.Qxqy(0, 97, 20, 10);
            snaps.EvaluateVerticalSnap(topNear, topNear, 5, Position.Top, out var guides);
            Assert.Empty(guides);

            // Bottom 153 is 3 past 150, but the bottom is held.
            var bottomNear = new gxqi.Qxqy(0, 143, 20, 10);
            snaps.EvaluateVerticalSnap(bottomNear, bottomNear, 5, Position.Bottom, out guides);
            Assert.Empty(guides);

            // With the top held, the bottom at 147 still snaps 3 down onto 150.
            var bottomFree = new gxqi.Qxqy(0, 90, 20, 57);
            double offset = snaps.EvaluateVerticalSnap(bottomFree, bottomFree, 5, Position.Top, out guides);
            Assert.Equal(3, offset, 6);
            Assert.True(guides.ContainsKey(SnapEvaluation.SnappingLocation.End));
            Assert.False(guides.ContainsKey(SnapEvaluation.SnappingLocation.Begin));
        }
    }
}
