using System.Linq;
using Kxq3;
using Quaratia.Platform;
using rxAc;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Drawing a path with circular arcs (kxqV.HCxc, as PathData.AddData and the stroke runs hand an arc to the renderer):
    // the arc becomes its circle's bounding square, a start angle and a sweep in degrees; with the cw flag the sweep
    // is negative and joins the same ends the other way round, and an arc across the 180 degree seam keeps its short sweep.
    public class ArcDrawingDataTests
    {
        private static PathData.ArcData Drawn(kxqV arc)
        {
            var path = new PathData(1d, BoxModel.BorderBox);
            path.AddData(arc);
            return Assert.IsType<PathData.ArcData>(path.Paths.Single());
        }

        [Fact]
        public void AnArcBecomesItsSquareStartAngleAndSignedSweep()
        {
            var centre = new Vector2D(20, 30);

            // A quarter from 0 to 90 degrees about (20, 30), radius 10.
            PathData.ArcData quarter = Drawn(new kxqV(new Vector2D(30, 30), new Vector2D(20, 40), centre, 10, false));
            Assert.Equal(new[] { 10d, 20d, 20d, 20d }, new[] { quarter.X, quarter.Y, quarter.Width, quarter.Height });
            Assert.Equal(0, quarter.StartAngle, 9);
            Assert.Equal(90, quarter.SweepAngle, 9);

            // The same ends with the cw flag set are joined the other way round: three quarters, negative.
            Assert.Equal(-270, Drawn(new kxqV(new Vector2D(30, 30), new Vector2D(20, 40), centre, 10, true)).SweepAngle, 9);

            // From 170 to -170 degrees: 20 degrees across the seam, not 340 back across the circle.
            double rad = System.Math.PI / 180;
            var from = centre + new Vector2D(10 * System.Math.Cos(170 * rad), 10 * System.Math.Sin(170 * rad));
            var to = centre + new Vector2D(10 * System.Math.Cos(-170 * rad), 10 * System.Math.Sin(-170 * rad));
            PathData.ArcData seam = Drawn(new kxqV(from, to, centre, 10, false));
            Assert.Equal(170, seam.StartAngle, 9);
            Assert.Equal(20, seam.SweepAngle, 9);
        }
    }
}
