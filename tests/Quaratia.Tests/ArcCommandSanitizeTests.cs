using Xunit;

namespace Quaratia.Tests
{
    // SVG path arcs (build C's path commands): an arc command keeps its radii through SizeD.Abs and its end point
    // through Vector2D.Sanitize, so near-zero parts are snapped to zero, as C's EllipticalSectorArcParameters does.
    public class ArcCommandSanitizeTests
    {
        [Fact]
        public void ANearZeroEndPointPartIsSnappedToZero()
        {
            var arc = new vx7d.Vx7x(new global::Quaratia.SizeD(1d, 1d), false, true, new global::Geometry.Vector2D(1e-07, 2d), 0d);
            Assert.Equal(0d, arc.hCxb().X);
            Assert.Equal(2d, arc.hCxb().Y);
        }
    }
}
