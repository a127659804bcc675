using Xunit;

namespace Quaratia.Tests
{
    // SVG path curves (build C's path commands): a cubic command keeps both control points and its end point
    // through Vector2D.Sanitize, so near-zero parts are snapped to zero, as B's first-commit cubic command
    // qrbe.Orbr and C's arc parameters do.
    public class CubicCommandSanitizeTests
    {
        [Fact]
        public void ANearZeroEndPointPartIsSnappedToZero()
        {
            var cubic = new Dx7A.px7H(new global::Geometry.Vector2D(1d, 1d), new global::Geometry.Vector2D(3d, 4d), new global::Geometry.Vector2D(1e-07, 5d));
            Assert.Equal(-3d, cubic.hCxb().X);
            Assert.Equal(6d, cubic.hCxb().Y);
        }
    }
}
