using System.Linq;
using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Path operations: where two curves cross, with the parameter on each; curves whose boxes are apart never meet.
    public class CurveIntersectionTests
    {
        [Fact]
        public void AnArchAndItsMirrorCrossTwiceAndAFarCurveNotAtAll()
        {
            // y = 30 t (1 - t) and y = 10 - 30 t (1 - t) meet at y = 5, t = (1 -+ 1/sqrt 3) / 2,
            // x = 10 (3 t^2 - 2 t^3).
            var arch = new xxAf(new Vector2D(0, 0), new Vector2D(0, 10), new Vector2D(10, 10), new Vector2D(10, 0), 0);
            var dip = new xxAf(new Vector2D(0, 10), new Vector2D(0, 0), new Vector2D(10, 0), new Vector2D(10, 10), 0);

            var hits = arch.Dmng(dip, true).OrderBy(h => h[0].BW00).ToList();
            Assert.Equal(2, hits.Count);
            double[] ts = { 0.211325, 0.788675 };
            double[] xs = { 1.150635, 8.849365 };
            for (int i = 0; i < 2; i++)
            {
                Assert.Same(arch, hits[i][0].aW0T);
                Assert.Same(dip, hits[i][1].aW0T);
                Assert.Equal(ts[i], hits[i][0].BW00, 3);
                Assert.Equal(ts[i], hits[i][1].BW00, 3);
                Assert.Equal(xs[i], hits[i][0].cW0v.X, 2);
                Assert.Equal(5, hits[i][0].cW0v.Y, 2);
            }

            var far = new xxAf(new Vector2D(0, 30), new Vector2D(0, 20), new Vector2D(10, 20), new Vector2D(10, 30), 0);
            Assert.Empty(arch.Dmng(far, true));
        }
    }
}
