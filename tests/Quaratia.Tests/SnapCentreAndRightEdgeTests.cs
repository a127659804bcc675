using Quaratia.Events;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Canvas editing, snap across: a moved shape's centre or right edge is pulled onto another shape's
    // centre or edge, and the guide is reported at that place.
    public class SnapCentreAndRightEdgeTests
    {
        [Fact]
        public void AMovedShapeSnapsItsCentreOrItsRightEdgeAcross()
        {
            var snaps = new SnapEvaluation();
            using (snaps.TargetBake())
            {
                // Left 100, centre 150, right 200.
                snaps.Add(new gxqi.Qxqy(100, 100, 100, 50), false);
            }

            // Centre 147 is 3 short of 150; its edges are far from any snap.
            var centred = new gxqi.Qxqy(137, 0, 20, 10);
            double offset = snaps.BestHorizontalSnap(centred, centred, 5, Position.None, out var guides);
            Assert.Equal(3, offset, 6);
            Assert.True(guides.ContainsKey(SnapEvaluation.SnappingLocation.Center));
            Assert.False(guides.ContainsKey(SnapEvaluation.SnappingLocation.Begin));

            // Right edge 198 is 2 short of 200.
            var right = new gxqi.Qxqy(178, 0, 20, 10);
            offset = snaps.BestHorizontalSnap(right, right, 5, Position.None, out guides);
            Assert.Equal(2, offset, 6);
            Assert.True(guides.ContainsKey(SnapEvaluation.SnappingLocation.End));
        }
    }
}
