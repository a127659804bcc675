using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Gradient fills on turned shapes: the shape's turned rect gives the frame (SxqM.RChr) that takes the unit square onto
    // the rect, which a linear gradient maps its centre and end through; the cached frame is rebuilt after each change.
    public class TurnedRectFrameTests
    {
        [Fact]
        public void TheFrameTakesTheUnitSquareOntoTheRectAndFollowsATurn()
        {
            var rect = new SxqS.SxqM(new gxqi.Qxqy(10, 20, 30, 40), new Vector2D(25, 40), 0.0);
            Vector2D far = rect.RChr() * new Vector2D(1, 1);
            Assert.Equal(40, far.X, 6);
            Assert.Equal(60, far.Y, 6);

            // A half turn about the centre puts the unit square's origin on the opposite corner.
            var turned = new SxqS.SxqM(new gxqi.Qxqy(10, 20, 30, 40), new Vector2D(25, 40), 180.0);
            Vector2D origin = turned.RChr() * new Vector2D(0, 0);
            Assert.Equal(40, origin.X, 6);
            Assert.Equal(60, origin.Y, 6);
        }
    }
}
