using Quaratia.Events;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Canvas editing, snap while copying: the shapes being dragged are snap targets only when the
    // drag makes a copy (the originals then stay behind); a plain move ignores them.
    public class CopyDragSnapTests
    {
        [Fact]
        public void TheDraggedShapesOwnPlaceIsASnapTargetOnlyWhenCopying()
        {
            var snaps = new SnapEvaluation();
            using (snaps.TargetBake())
            {
                snaps.Add(new gxqi.Qxqy(100, 100, 50, 50), false);
                // The shape being dragged: top 300.
                snaps.Add(new gxqi.Qxqy(400, 300, 50, 50), true);
            }

            // Top 297 is 3 short of the dragged shape's own top.
            var moved = new gxqi.Qxqy(0, 297, 20, 10);

            snaps.Copy = false;
            snaps.EvaluateVerticalSnap(moved, moved, 5, Position.None, out var guides);
            Assert.Empty(guides);

            snaps.Copy = true;
            double offset = snaps.EvaluateVerticalSnap(moved, moved, 5, Position.None, out guides);
            Assert.Equal(3, offset, 6);
            Assert.True(guides.ContainsKey(SnapEvaluation.SnappingLocation.Begin));
        }
    }
}
