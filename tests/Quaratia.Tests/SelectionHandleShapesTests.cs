using System.Linq;
using Quaratia.Platform;
using rxAc;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Canvas editing, selection handles (build C's handle painter draws a diamond, ellipse or triangle handle with a
    // one-pixel border, and the spin buttons draw their up and down arrows as triangles): each shape is laid inside the
    // handle's box on pixel centres and touches the middle of the box's sides.
    public class SelectionHandleShapesTests
    {
        [Fact]
        public void ADiamondAndAnEllipseMeetTheSideMiddlesAndATriangleTurnedHalfWayPointsDown()
        {
            // A one-pixel border in a border box draws the 10 x 10 box at (0.5, 0.5) to (9.5, 9.5); its side middles
            // are (5, 0.5) at the top, (9.5, 5) at the right, (5, 9.5) at the bottom and (0.5, 5) at the left.
            var box = new gxqi.Qxqy(0, 0, 10, 10);
            var top = new Vector2D(5, 0.5);
            var right = new Vector2D(9.5, 5);
            var bottom = new Vector2D(5, 9.5);
            var left = new Vector2D(0.5, 5);

            var diamond = PathData.FromDiamond(box, 1, BoxModel.BorderBox).Paths.ToList();
            var edges = diamond.OfType<PathData.LineData>().ToList();
            Assert.Equal(new[] { top, right, bottom }, edges.Select(edge => edge.Start).ToArray());
            Assert.Equal(new[] { right, bottom, left }, edges.Select(edge => edge.End).ToArray());
            Assert.IsType<PathData.CloseData>(diamond.Last());

            // Four quarter curves run from side middle to side middle, and each one's midpoint lies on the
            // circle of radius 4.5 about the centre, within a twentieth of a pixel.
            var quarters = PathData.FromEllipse(box, 1, BoxModel.BorderBox).Paths.OfType<PathData.BezierData>().ToList();
            Assert.Equal(4, quarters.Count);
            Assert.Equal(new[] { bottom, left, top, right }, quarters.Select(q => q.ControlPoints[0]).ToArray());
            Assert.Equal(new[] { left, top, right, bottom }, quarters.Select(q => q.ControlPoints[3]).ToArray());
            var centre = new Vector2D(5, 5);
            foreach (var quarter in quarters)
            {
                var p = quarter.ControlPoints;
                double x = (p[0].X + 3 * p[1].X + 3 * p[2].X + p[3].X) / 8;
                double y = (p[0].Y + 3 * p[1].Y + 3 * p[2].Y + p[3].Y) / 8;
                double radius = System.Math.Sqrt((x - centre.X) * (x - centre.X) + (y - centre.Y) * (y - centre.Y));
                Assert.InRange(radius, 4.45, 4.55);
            }

            // The up arrow: apex at the top middle, base along the bottom. Turned by -180 degrees, as the lower spin
            // button draws it, the apex is at the bottom and the base along the top.
            var up = PathData.FromTriangle(box).Paths.OfType<PathData.LineData>().ToList();
            Assert.Equal(new[] { new Vector2D(0.5, 9.5), top }, new[] { up[0].Start, up[1].Start });
            Assert.Equal(new Vector2D(9.5, 9.5), up[1].End);

            var down = PathData.FromTriangle(box, -180.0).Paths.OfType<PathData.LineData>().ToList();
            Vector2D apex = down[1].Start;
            Assert.Equal(5, apex.X, 6);
            Assert.True(apex.Y > down[0].Start.Y + 8);
            Assert.Equal(down[0].Start.Y, down[1].End.Y, 6);
            Assert.Equal(9, System.Math.Abs(down[1].End.X - down[0].Start.X), 6);
        }
    }
}
