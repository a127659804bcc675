using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Vector shape editing: a click near a path's outline finds the closest point on a curved or straight segment.
    public class CurveHitTestTests
    {
        [Fact]
        public void AClickNearAnArchFindsItsTopAndAFarClickMisses()
        {
            // An arch from (0, 0) to (10, 0) with both handles at height 10 peaks at (5, 7.5), t = 0.5.
            var arch = new xxAf(new Vector2D(0, 0), new Vector2D(0, 10), new Vector2D(10, 10), new Vector2D(10, 0), 0);
            var click = new Vector2D(5, 9);
            Assert.False(arch.kmna(new Vector2D(5, 20), 1, 1, 1));
            Assert.True(arch.kmna(click, 1, 1, 1));
            var hit = arch.Qmnv(click, 1, 1, out double distanceSquared, 0.1, 0, 1);
            Assert.Equal(0.5, hit.BW00, 3);
            Assert.Equal(new Vector2D(5, 7.5), hit.cW0v);
            Assert.Equal(2.25, distanceSquared, 3);

            var line = new xxAf(new Vector2D(0, 0), new Vector2D(10, 0));
            hit = line.Qmnv(new Vector2D(4, 3), 1, 1, out distanceSquared, 0.1, 0, 1);
            // A straight segment is a cubic with its handles on its ends, x = 10 (3t^2 - 2t^3), so
            // the chord fraction 0.4 comes back as that curve's parameter.
            double t = hit.BW00;
            Assert.Equal(0.4, 3 * t * t - 2 * t * t * t, 3);
            Assert.Equal(new Vector2D(4, 0), hit.cW0v);
            Assert.Equal(9, distanceSquared, 6);
        }
    }
}
