using System.Linq;
using Kxq3;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Arcs in path operations and sector drawing: an arc is cut wherever it crosses an axis of its circle, and one that
    // runs across the left-hand seam is cut there first, so every piece lies within one quarter.
    public class ArcQuarterSplitTests
    {
        private static void AssertEnds(kxqV arc, params Vector2D[] ends)
        {
            var pieces = arc.OW0l().ToList();
            Assert.Equal(ends.Length - 1, pieces.Count);
            for (int i = 0; i < pieces.Count; i++)
            {
                Assert.Equal(ends[i].X, pieces[i].kWTe.X, 6);
                Assert.Equal(ends[i].Y, pieces[i].kWTe.Y, 6);
                Assert.Equal(ends[i + 1].X, pieces[i].VWT5.X, 6);
                Assert.Equal(ends[i + 1].Y, pieces[i].VWT5.Y, 6);
                Assert.True(pieces[i].LW0Q() <= System.Math.PI / 2 + 1e-9);
            }
        }

        [Fact]
        public void ThreeQuartersOfACircleAcrossTheSeamComeBackInFourPiecesInTravelOrder()
        {
            var centre = new Vector2D(0, 0);
            double d = 10 / System.Math.Sqrt(2);

            // From 45 degrees the long way round to -45 degrees, through the top, the left and the bottom.
            var longWay = new kxqV(new Vector2D(d, d), new Vector2D(d, -d), centre, 10, false);
            AssertEnds(longWay, new Vector2D(d, d), new Vector2D(0, 10), new Vector2D(-10, 0), new Vector2D(0, -10), new Vector2D(d, -d));

            // Clockwise from 135 degrees to -45 degrees: cut at the top and at the right.
            var clockwise = new kxqV(new Vector2D(-d, d), new Vector2D(d, -d), centre, 10, true);
            AssertEnds(clockwise, new Vector2D(-d, d), new Vector2D(0, 10), new Vector2D(10, 0), new Vector2D(d, -d));
        }
    }
}
