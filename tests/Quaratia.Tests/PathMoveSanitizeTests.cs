using Xunit;

namespace Quaratia.Tests
{
    // SVG path curves: a move command keeps its point with near-zero parts snapped to zero, in build B through
    // srxh.Bcj1 and in build C through Vector2D.Sanitize, as C's first-commit arc parameters sanitize the point
    // where B's call Bcj1; build C's arc command (its radii through SizeD.Abs) and cubic command (both control
    // points) keep their end point the same way, as C's EllipticalSectorArcParameters and B's first-commit cubic
    // command qrbe.Orbr do.
    public class PathMoveSanitizeTests
    {
        [Fact]
        public void ANearZeroPointPartIsSnappedToZero()
        {
            var move = new MrVw.trVW(new irxv.srxh(1e-07, 2d));
            Assert.Equal(0d, move.DFWo().X);
            Assert.Equal(2d, move.DFWo().Y);
            Assert.Equal(0d, new FxQm.ixQw(1e-07, 2d).hCxb().X);

            var arc = new vx7d.Vx7x(new global::Quaratia.SizeD(1d, 1d), false, true, new global::Geometry.Vector2D(1e-07, 2d), 0d);
            Assert.Equal(0d, arc.hCxb().X);
            Assert.Equal(2d, arc.hCxb().Y);
            var cubic = new Dx7A.px7H(new global::Geometry.Vector2D(1d, 1d), new global::Geometry.Vector2D(3d, 4d), new global::Geometry.Vector2D(1e-07, 5d));
            Assert.Equal(-3d, cubic.hCxb().X);
            Assert.Equal(6d, cubic.hCxb().Y);
        }
    }
}
