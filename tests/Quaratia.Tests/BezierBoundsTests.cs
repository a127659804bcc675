using gxqi;
using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Path bounds: a cubic curve's box reaches the curve's furthest points, not its handles.
    public class BezierBoundsTests
    {
        private static void AssertBox(Qxqy box, double left, double top, double right, double bottom)
        {
            Assert.Equal(left, box.Left, 6);
            Assert.Equal(top, box.Top, 6);
            Assert.Equal(right, box.Right, 6);
            Assert.Equal(bottom, box.Bottom, 6);
        }

        [Fact]
        public void ALopsidedArchStopsAtItsPeakAndASidewaysBulgeAtItsWidestPoint()
        {
            // Handles at heights 12 and 6: y(t) = 36 t - 54 t^2 + 18 t^3 peaks at t = 1 - 1/sqrt 3
            // with y = 4 sqrt 3, well short of the handles.
            var arch = new xxAf(new Vector2D(0, 0), new Vector2D(0, 12), new Vector2D(10, 6), new Vector2D(10, 0), 0);
            AssertBox(arch.VCxa(), 0, 0, 10, 4 * System.Math.Sqrt(3));

            // The same shape turned on its side and doubled: both ends at x = 0, widest at 8 sqrt 3.
            var bulge = new xxAf(new Vector2D(0, 0), new Vector2D(24, 0), new Vector2D(12, 10), new Vector2D(0, 10), 0);
            AssertBox(bulge.VCxa(), 0, 0, 8 * System.Math.Sqrt(3), 10);
        }
    }
}
