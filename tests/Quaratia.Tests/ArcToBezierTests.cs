using Kxq3;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Arcs drawn as curves: a circular arc becomes a cubic Bezier with its handles along the tangents.
    public class ArcToBezierTests
    {
        private static void AssertPoint(double x, double y, Vector2D point)
        {
            Assert.Equal(x, point.X, 3);
            Assert.Equal(y, point.Y, 3);
        }

        [Fact]
        public void AQuarterCircleGetsHandlesAtKappaAndAHalfTurnBulgesToTheSideItsDirectionTakes()
        {
            var centre = new Vector2D(0, 0);

            // Radius 10, quarter turn: handles 4/3 (sqrt 2 - 1) * 10 = 5.523 along the tangents.
            var quarter = new kxqV(new Vector2D(10, 0), new Vector2D(0, 10), centre, 10, false).SWTD();
            AssertPoint(10, 0, quarter.kWTe);
            AssertPoint(10, 5.523, quarter.GmnU);
            AssertPoint(5.523, 10, quarter.Imnn);
            AssertPoint(0, 10, quarter.VWT5);

            // Opposite ends give no cross product, so the fixed 0.56 factor is used and the
            // direction flag picks the side.
            var down = new kxqV(new Vector2D(10, 0), new Vector2D(-10, 0), centre, 10, false).SWTD();
            AssertPoint(10, 5.6, down.GmnU);
            AssertPoint(-10, 5.6, down.Imnn);
            var up = new kxqV(new Vector2D(10, 0), new Vector2D(-10, 0), centre, 10, true).SWTD();
            AssertPoint(10, -5.6, up.GmnU);
            AssertPoint(-10, -5.6, up.Imnn);
        }
    }
}
