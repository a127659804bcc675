using System.Linq;
using Quaratia.Platform;
using rxAc;
using Xunit;

namespace Quaratia.Tests
{
    // Tabs and split buttons: a rounded-top outline turned a quarter rounds only the side it faces, so the two halves of a split button join without a seam; a tab may round down its full height but only half its width, and without a border its bottom stays open.
    public class SplitButtonRoundedSideTests
    {
        [Fact]
        public void EachHalfRoundsItsOuterCornersAndATabTopIsCutToHalfItsWidth()
        {
            // As the theme draws a split button: a one-pixel border, radius 2, 270 for the left half and 90 for the right.
            var left = new PathData(1.0, BoxModel.BorderBox);
            left.AddRoundedTop(new gxqi.Qxqy(0, 0, 60, 24), 2.0, 270.0);
            var leftCorners = left.Paths.OfType<PathData.BezierData>().ToList();
            Assert.Equal(2, leftCorners.Count);
            Assert.All(leftCorners.SelectMany(corner => corner.ControlPoints), point => Assert.InRange(point.X, 0.5, 2.5));

            var right = new PathData(1.0, BoxModel.BorderBox);
            right.AddRoundedTop(new gxqi.Qxqy(60, 0, 60, 24), 2.0, 90.0);
            var rightCorners = right.Paths.OfType<PathData.BezierData>().ToList();
            Assert.Equal(2, rightCorners.Count);
            Assert.All(rightCorners.SelectMany(corner => corner.ControlPoints), point => Assert.InRange(point.X, 117.5, 119.5));

            var tab = new PathData(0.0, BoxModel.BorderBox);
            tab.AddRoundedTop(new gxqi.Qxqy(0, 0, 60, 24), 50.0, 0.0);
            var tabCorners = tab.Paths.OfType<PathData.BezierData>().ToList();
            Assert.Equal(new global::Geometry.Vector2D(24, 0), tabCorners[0].ControlPoints.Last());
            Assert.Equal(new global::Geometry.Vector2D(36, 0), tabCorners[1].ControlPoints.First());
            Assert.DoesNotContain(tab.Paths.OfType<PathData.LineData>(), line => line.Start.Y == 24 && line.End.Y == 24 && line.Start.X != line.End.X);
        }
    }
}
