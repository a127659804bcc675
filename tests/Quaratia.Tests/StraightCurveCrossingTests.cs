using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Path operations: where two curves cross, with the parameter on each; straight pieces side by side never meet.
    public class StraightCurveCrossingTests
    {
        private static xxAf Straight(Vector2D from, Vector2D to)
        {
            return new xxAf(from, Vector2D.NaN, Vector2D.NaN, to, 0);
        }

        [Fact]
        public void StraightPiecesCrossOnceAndParallelOnesNotAtAll()
        {
            var rising = Straight(new Vector2D(0, 0), new Vector2D(10, 10));

            var hits = rising.Dmng(Straight(new Vector2D(0, 10), new Vector2D(10, 0)), true);
            Assert.Single(hits);
            Assert.Equal(0.5, hits[0][0].BW00, 6);
            Assert.Equal(0.5, hits[0][1].BW00, 6);
            Assert.Equal(5, hits[0][0].cW0v.X, 6);
            Assert.Equal(5, hits[0][0].cW0v.Y, 6);

            // One unit to the side, with boxes that overlap: the two never meet.
            Assert.Empty(rising.Dmng(Straight(new Vector2D(-5, -4), new Vector2D(5, 6)), true));
        }
    }
}
