using Kxq3;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Path bounds: an arc's box reaches the outermost points it sweeps through, on the side its direction takes.
    public class ArcBoundsTests
    {
        private static void AssertBox(gxqi.Qxqy box, double left, double top, double right, double bottom)
        {
            Assert.Equal(left, box.Left, 6);
            Assert.Equal(top, box.Top, 6);
            Assert.Equal(right, box.Right, 6);
            Assert.Equal(bottom, box.Bottom, 6);
        }

        [Fact]
        public void AHalfCircleBulgesToTheSideItTurnsAndAnArcAcrossTheSeamReachesTheLeftEdge()
        {
            var centre = new Vector2D(0, 0);
            var right = new Vector2D(10, 0);
            var left = new Vector2D(-10, 0);
            AssertBox(new kxqV(right, left, centre, 10, false).VCxa(), -10, 0, 10, 10);
            AssertBox(new kxqV(right, left, centre, 10, true).VCxa(), -10, -10, 10, 0);

            AssertBox(new kxqV(right, new Vector2D(0, 10), centre, 10, false).VCxa(), 0, 0, 10, 10);

            // From upper left round through the leftmost point to lower left.
            double d = 10 / System.Math.Sqrt(2);
            AssertBox(new kxqV(new Vector2D(-d, d), new Vector2D(-d, -d), centre, 10, false).VCxa(), -10, -d, -d, d);
        }
    }
}
