using LxAn;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Canvas editing (vector shapes): a path segment's box in the frame of its chord is snapped
    // out to whole pixels, and an edge that lands on an odd pixel moves one more pixel out.
    public class CurveChordBoxTests
    {
        [Fact]
        public void AnArchsBoxKeepsItsEvenEdgesAndPadsItsOddBottom()
        {
            // A level chord from (0,0) to (10,0); the arch peaks at 4 sqrt 3, so the bottom
            // rounds up to 7 and, being odd, moves out to 8. The even edges 0, 0 and 10 stay.
            var arch = new xxAf(new Vector2D(0, 0), new Vector2D(0, 12), new Vector2D(10, 6), new Vector2D(10, 0), 0);
            var box = arch.pmnl();

            Assert.Equal(0, box.Rotation, 6);
            var rect = box.pWTJ();
            Assert.Equal(0, rect.Left, 6);
            Assert.Equal(0, rect.Top, 6);
            Assert.Equal(10, rect.Right, 6);
            Assert.Equal(8, rect.Bottom, 6);
        }
    }
}
