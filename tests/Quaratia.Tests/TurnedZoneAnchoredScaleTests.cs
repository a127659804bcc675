using Quaratia.Platform;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Canvas editing, editor zones that keep their screen size at any zoom (build C's Zone resizes its turned box by
    // size * (1 / zoom - 1) about its anchor): the box keeps its turn, the anchor point stays where it was on the page,
    // and every other point moves along the turned sides.
    public class TurnedZoneAnchoredScaleTests
    {
        private static void AssertNear(Vector2D expected, Vector2D actual)
        {
            Assert.Equal(expected.X, actual.X, 6);
            Assert.Equal(expected.Y, actual.Y, 6);
        }

        [Fact]
        public void AtZoomTwoATurnedBoxHalvesTowardsItsAnchorAndAWiderOneGrowsAwayFromIt()
        {
            // A 40 x 20 box turned 30 degrees about its centre.
            var box = new SxqS.SxqM(new gxqi.Qxqy(0, 0, 40, 20), 30);
            Position[] corners = { Position.TopLeft, Position.TopRight, Position.BottomRight, Position.BottomLeft };

            // Zoom 2: the size changes by size * (1/2 - 1), so with the top-left anchor each point comes half way to it.
            Vector2D anchor = box[Position.TopLeft];
            SxqS.SxqM half = box.JWyX(box.Size * -0.5, Position.TopLeft);
            Assert.Equal(30, half.Rotation, 6);
            Assert.Equal(20, half.Width, 6);
            Assert.Equal(10, half.Height, 6);
            foreach (Position corner in corners)
            {
                AssertNear(anchor + (box[corner] - anchor) * 0.5, half[corner]);
            }

            // Anchored at the bottom-right corner instead, that corner stays and the rest come towards it.
            Vector2D far = box[Position.BottomRight];
            SxqS.SxqM halfToFar = box.JWyX(box.Size * -0.5, Position.BottomRight);
            AssertNear(far, halfToFar[Position.BottomRight]);
            AssertNear(far + (box[Position.TopLeft] - far) * 0.5, halfToFar[Position.TopLeft]);

            // 20 wider, anchored at the middle of the left side: the left side stays, the right side moves 1.5 times
            // as far from it along the turned width, and the height does not change.
            Vector2D left = box[Position.Left];
            SxqS.SxqM wider = box.JWyX(new global::Quaratia.SizeD(20, 0), Position.Left);
            AssertNear(left, wider[Position.Left]);
            AssertNear(left + (box[Position.Right] - left) * 1.5, wider[Position.Right]);
            AssertNear(box[Position.TopLeft], wider[Position.TopLeft]);
        }
    }
}
