using Quaratia.Events;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Canvas editing, snap: a moved shape is pulled onto the edges of the other shapes.
    public class SnapEvaluationTests
    {
        [Fact]
        public void AMovedShapeSnapsItsTopOntoANearbyTopEdgeWithinTheDistanceOnly()
        {
            var snaps = new SnapEvaluation();
            using (snaps.TargetBake())
            {
                snaps.Add(new gxqi.Qxqy(100, 100, 50, 50), false);
            }

            var moved = new gxqi.Qxqy(0, 97, 20, 10);
            double offset = snaps.EvaluateVerticalSnap(moved, moved, 5, Position.None, out var guides);
            Assert.Equal(3, offset, 6);
            Assert.True(guides.ContainsKey(SnapEvaluation.SnappingLocation.Begin));

            var far = new gxqi.Qxqy(0, 80, 20, 10);
            snaps.EvaluateVerticalSnap(far, far, 5, Position.None, out guides);
            Assert.Empty(guides);
        }
    }
}
