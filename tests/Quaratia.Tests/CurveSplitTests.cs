using System.Linq;
using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Vector shape editing: a curve is cut in two at a point on it, and the halves keep its exact shape.
    public class CurveSplitTests
    {
        private static xxAf Arch()
        {
            return new xxAf(new Vector2D(0, 0), new Vector2D(0, 10), new Vector2D(10, 10), new Vector2D(10, 0), 0);
        }

        private static void AssertCurve(xxAf curve, params Vector2D[] points)
        {
            Assert.Equal(points, new[] { curve.kWTe, curve.GmnU, curve.Imnn, curve.VWT5 });
        }

        [Fact]
        public void AnArchCutAtItsTopGivesTwoHalvesAndAClickedPointOverridesTheGuess()
        {
            var halves = Arch().Jmn8(0.5, Vector2D.NaN).ToList();
            Assert.Equal(2, halves.Count);
            AssertCurve(halves[0], new Vector2D(0, 0), new Vector2D(0, 5), new Vector2D(2.5, 7.5), new Vector2D(5, 7.5));
            AssertCurve(halves[1], new Vector2D(5, 7.5), new Vector2D(7.5, 7.5), new Vector2D(10, 5), new Vector2D(10, 0));

            // A point on the curve moves the cut from the rough parameter to that point.
            var atPoint = Arch().Jmn8(0.4, new Vector2D(5, 7.5)).ToList();
            Assert.Equal(5, atPoint[0].VWT5.X, 3);
            Assert.Equal(7.5, atPoint[0].VWT5.Y, 3);
            Assert.Equal(atPoint[0].VWT5, atPoint[1].kWTe);
        }
    }
}
