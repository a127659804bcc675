using System.Linq;
using Kxq3;
using NxqP;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Path operations (combine, subtract): where an arc crosses a straight segment or another arc, with the place on each;
    // crossings of the full circle that lie off the arc's sweep don't count.
    public class ArcCrossingsTests
    {
        [Fact]
        public void AnArcMeetsALineOrAnotherArcOnlyWithinItsSweep()
        {
            // The upper half of the circle of radius 10 about the origin, from (10, 0) round through (0, 10).
            var top = new kxqV(new Vector2D(10, 0), new Vector2D(-10, 0), new Vector2D(0, 0), 10, false);

            // y = 5 cuts it at x = -+ sqrt 75, at 1/6 and 5/6 of its sweep; the line runs from x = -20 to 20.
            var across = new txql(new Vector2D(-20, 5), new Vector2D(20, 5));
            var hits = top.zChR(across, false, false).OrderBy(h => h[0].cW0v.X).ToList();
            Assert.Equal(2, hits.Count);
            double root = System.Math.Sqrt(75);
            double[] xs = { -root, root };
            double[] onArc = { 5.0 / 6, 1.0 / 6 };
            for (int i = 0; i < 2; i++)
            {
                Assert.Same(top, hits[i][0].aW0T);
                Assert.Same(across, hits[i][1].aW0T);
                Assert.Equal(xs[i], hits[i][0].cW0v.X, 6);
                Assert.Equal(5, hits[i][0].cW0v.Y, 6);
                Assert.Equal(onArc[i], hits[i][0].BW00, 6);
                Assert.Equal((xs[i] + 20) / 40, hits[i][1].BW00, 6);
            }

            // y = x / 2 meets the circle twice, but the lower point is off the half circle.
            var slope = new txql(new Vector2D(-20, -10), new Vector2D(20, 10));
            var single = Assert.Single(top.zChR(slope, false, false));
            Assert.Equal(20 / System.Math.Sqrt(5), single[0].cW0v.X, 6);
            Assert.Equal(10 / System.Math.Sqrt(5), single[0].cW0v.Y, 6);

            // The upper half of the circle about (10, 0) crosses it once, at (5, 5 sqrt 3): a third of the way
            // along the first arc and two thirds along the second.
            var next = new kxqV(new Vector2D(20, 0), new Vector2D(0, 0), new Vector2D(10, 0), 10, false);
            var meet = Assert.Single(top.zChR(next, false, false));
            Assert.Same(next, meet[1].aW0T);
            Assert.Equal(5, meet[0].cW0v.X, 6);
            Assert.Equal(5 * System.Math.Sqrt(3), meet[0].cW0v.Y, 6);
            Assert.Equal(1.0 / 3, meet[0].BW00, 6);
            Assert.Equal(2.0 / 3, meet[1].BW00, 6);

            var far = new kxqV(new Vector2D(35, 0), new Vector2D(25, 0), new Vector2D(30, 0), 5, false);
            Assert.Empty(top.zChR(far, false, false));
        }
    }
}
