using System.Linq;
using Quaratia.Events;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Canvas editing, snap: a moved shape is pulled onto the edges of the other shapes; the alignment guide drawn
    // for a snap lies on the shared line and reaches from the moved shape across every shape aligned on it, a
    // margin past each end.
    public class SnapEvaluationTests
    {
        [Fact]
        public void AMovedShapeSnapsItsTopOntoANearbyTopEdgeWithinTheDistanceOnly()
        {
            var a = new gxqi.Qxqy(100, 100, 50, 50);
            var b = new gxqi.Qxqy(300, 100, 40, 80);
            var snaps = new SnapEvaluation();
            using (snaps.TargetBake())
            {
                snaps.Add(a, false);
                snaps.Add(b, false);
            }

            var moved = new gxqi.Qxqy(0, 97, 20, 10);
            double offset = snaps.EvaluateVerticalSnap(moved, moved, 5, Position.None, out var guides);
            Assert.Equal(3, offset, 6);
            var guide = guides[SnapEvaluation.SnappingLocation.Begin];
            Assert.Equal(100, guide.Value, 6);
            Assert.Equal((-10.0, 350.0), (guide.Start(), guide.End()));
            Assert.Equal(new[] { a, b }, guide.Rects.ToArray());

            var far = new gxqi.Qxqy(0, 80, 20, 10);
            snaps.EvaluateVerticalSnap(far, far, 5, Position.None, out guides);
            Assert.Empty(guides);
        }

        // A bake scope opened inside another leaves baking on, so the outer scope still sorts once at its end.
        [Fact]
        public void ANestedBakeScopeKeepsTheOuterBakeOn()
        {
            var snaps = new SnapEvaluation();
            using (snaps.TargetBake())
            {
                using (snaps.TargetBake())
                {
                    Assert.True(snaps.Bake);
                }
                Assert.True(snaps.Bake);
            }
            Assert.False(snaps.Bake);
        }
    }
}
