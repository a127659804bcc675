using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Path offsetting: where two offset curves cross; curves that only meet at a shared end do not cross.
    public class OffsetCurveCrossingTests
    {
        [Fact]
        public void CurvesMeetingOnlyAtASharedEndGiveNoCrossing()
        {
            // Two evenly paced straight curves, (0, 0) to (10, 10) and (10, 10) to (20, 0).
            var rising = new LxAn.xxAf(new Vector2D(0, 0), new Vector2D(10 / 3.0, 10 / 3.0), new Vector2D(20 / 3.0, 20 / 3.0), new Vector2D(10, 10), 0);
            var falling = new LxAn.xxAf(new Vector2D(10, 10), new Vector2D(40 / 3.0, 20 / 3.0), new Vector2D(50 / 3.0, 10 / 3.0), new Vector2D(20, 0), 0);
            var finder = new AxAO.hxA0
            {
                DmS2 = rising,
                gmSf = falling,
                hmS6 = new ValueTypes.ValuePair<double, double>(0, 1),
                FmSr = new ValueTypes.ValuePair<double, double>(0, 1)
            };

            Assert.True(finder.SmS9(1e-06).IsNaN());
        }
    }
}
