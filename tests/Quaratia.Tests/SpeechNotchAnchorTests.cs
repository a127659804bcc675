using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Dragging a speech bubble's notch: each anchor moves to where the line from the notch crosses the body edge
    // facing it, and anchors closer than the minimum gap are pushed apart along their side, as build B's
    // NrxF.AcYS and NrxF.VcYy place them.
    public class SpeechNotchAnchorTests
    {
        [Fact]
        public void AnAnchorMovesToWhereTheNotchLineCrossesTheFacingEdgeAndCloseAnchorsArePushedApart()
        {
            var body = new gxqi.Qxqy(0, 0, 1, 0.8);
            var anchor = new Vector2D(0.3, 0.5);
            var side = Direction.Left;

            NotchGeometry.ClampPointOutsideOrthoRectangle(body, new Vector2D(0.5, 1.2), ref anchor, ref side);

            Assert.Equal(Direction.Down, side);
            Assert.Equal(0.5 - 0.2 * 0.4 / 0.7, anchor.X, 6);
            Assert.Equal(0.8, anchor.Y, 6);

            var first = new Vector2D(0.5, 1);
            var second = new Vector2D(0.52, 1);
            NotchGeometry.ClampPointsFollowingDirection(Direction.Down, Direction.Down, new gxqi.Qxqy(0, 0, 1, 1), new gxqi.Qxqy(0, 0, 100, 30), ref first, ref second);

            Assert.Equal(0.435, first.X, 6);
            Assert.Equal(0.585, second.X, 6);
            Assert.Equal(1, second.Y, 6);
        }
    }
}
