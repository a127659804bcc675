using Xunit;

namespace Quaratia.Tests
{
    // SVG path curves (build B's path commands): a move command keeps its point through srxh.Bcj1, which snaps
    // near-zero parts to zero, as C's first-commit arc parameters sanitize the point where B's calls Bcj1.
    public class PathMoveSanitizeTests
    {
        [Fact]
        public void ANearZeroPointPartIsSnappedToZero()
        {
            var move = new MrVw.trVW(new irxv.srxh(1e-07, 2d));
            Assert.Equal(0d, move.DFWo().X);
            Assert.Equal(2d, move.DFWo().Y);
        }
    }
}
