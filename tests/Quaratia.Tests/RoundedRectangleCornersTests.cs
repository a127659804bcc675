using System.Linq;
using Quaratia.Platform;
using rxAc;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Rounded rectangles (widget outlines, buttons, panels): each corner is a cubic curve with its handles 0.445 of the radius from the corner, a radius too big for the box is cut to half its shorter side, and a one-pixel border puts the outline on pixel centres.
    public class RoundedRectangleCornersTests
    {
        private static void AssertPoint(double x, double y, Vector2D point)
        {
            Assert.Equal(x, point.X, 6);
            Assert.Equal(y, point.Y, 6);
        }

        [Fact]
        public void CornersCurveWithinHalfTheShorterSideAndAZeroRadiusLeavesSquareCorners()
        {
            var box = new gxqi.Qxqy(0, 0, 100, 40);

            // Radius 30 on a box 40 high is cut to 20; the first corner runs from the bottom edge round to the left edge.
            var rounded = PathData.FromRoundedCorners(box, 30, new global::Quaratia.RectD(0), BoxModel.BorderBox, Position.All);
            var corners = rounded.Paths.OfType<PathData.BezierData>().ToList();
            Assert.Equal(4, corners.Count);
            var bottomLeft = corners[0].ControlPoints;
            AssertPoint(20, 40, bottomLeft[0]);
            AssertPoint(8.9, 40, bottomLeft[1]);
            AssertPoint(0, 31.1, bottomLeft[2]);
            AssertPoint(0, 20, bottomLeft[3]);
            var topEdge = rounded.Paths.OfType<PathData.LineData>().Single(line => line.Start.Y == 0 && line.End.Y == 0);
            AssertPoint(20, 0, topEdge.Start);
            AssertPoint(80, 0, topEdge.End);

            // Without a given size the outline is for a one-pixel border and lies half a pixel inside the box.
            var thin = PathData.FromRoundedCorners(box, 10, null, BoxModel.BorderBox, Position.All);
            AssertPoint(10.5, 39.5, thin.Paths.OfType<PathData.BezierData>().First().ControlPoints[0]);

            var square = PathData.FromRoundedCorners(box, 0, new global::Quaratia.RectD(0), BoxModel.BorderBox, Position.All);
            Assert.Empty(square.Paths.OfType<PathData.BezierData>());
            AssertPoint(0, 0, square.Paths.OfType<PathData.LineData>().First().End);
        }
    }
}
