using System.Linq;
using Quaratia.Platform;
using rxAc;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Shape outlines: an odd border width is laid on pixel centres so it draws crisp; an even one stays on the grid.
    public class CrispOutlineTests
    {
        private static Vector2D[] Corner()
        {
            return new[] { new Vector2D(0, 0), new Vector2D(10, 0), new Vector2D(10, 10) };
        }

        [Fact]
        public void AOnePixelBorderMovesHalfAPixelAcrossEachLineAndKeepsItsCorner()
        {
            var thin = new PathData(1d, BoxModel.BorderBox);
            thin.AddPath(Corner());
            var lines = thin.Paths.Cast<PathData.LineData>().ToList();
            Assert.Equal(2, lines.Count);
            Assert.Equal(new Vector2D(0, 0.5), lines[0].Start);
            Assert.Equal(new Vector2D(10.5, 0.5), lines[0].End);
            Assert.Equal(lines[0].End, lines[1].Start);
            Assert.Equal(new Vector2D(10.5, 10), lines[1].End);

            var wide = new PathData(2d, BoxModel.BorderBox);
            wide.AddPath(Corner());
            Assert.Equal(new Vector2D(10, 0), wide.Paths.Cast<PathData.LineData>().Last().Start);
        }
    }
}
