using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Curved connectors and quadratic path segments: a curve with one control point is drawn as a cubic whose handles
    // lie two thirds of the way from each end towards that control point, so it keeps its shape.
    public class QuadraticCurveAsCubicTests
    {
        [Fact]
        public void HandlesSitTwoThirdsTowardsTheControlAndTheCurveKeepsItsHeight()
        {
            var start = new Vector2D(0, 0);
            var control = new Vector2D(3, 6);
            var end = new Vector2D(6, 0);
            xxAf.mmnM(start, control, end, out Vector2D first, out Vector2D second);
            Assert.Equal(2, first.X, 9);
            Assert.Equal(4, first.Y, 9);
            Assert.Equal(4, second.X, 9);
            Assert.Equal(4, second.Y, 9);

            // The quadratic's highest point is halfway, at (0 + 2 * 6 + 0) / 4 = 3, below the handles at 4.
            gxqi.Qxqy box = xxAf.zmnh(start, control, end).VCxa();
            Assert.Equal(0, box.Left, 6);
            Assert.Equal(6, box.Right, 6);
            Assert.Equal(0, box.Top, 6);
            Assert.Equal(3, box.Bottom, 6);
        }
    }
}
