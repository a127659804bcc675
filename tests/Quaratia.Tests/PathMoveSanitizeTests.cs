using Xunit;

namespace Quaratia.Tests
{
    // SVG path curves: a move command keeps its point with near-zero parts snapped to zero, in build B through
    // srxh.Bcj1 and in build C through Vector2D.Sanitize, as C's first-commit arc parameters sanitize the point
    // where B's call Bcj1.
    public class PathMoveSanitizeTests
    {
        [Fact]
        public void ANearZeroPointPartIsSnappedToZero()
        {
            var move = new MrVw.trVW(new irxv.srxh(1e-07, 2d));
            Assert.Equal(0d, move.DFWo().X);
            Assert.Equal(2d, move.DFWo().Y);
            Assert.Equal(0d, new FxQm.ixQw(1e-07, 2d).hCxb().X);
        }
    }
}
