using FxAX;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Radial gradient fills: a skewed gradient ellipse, given by two conjugate half-diameters, is drawn with its true radii, and an axis shorter than 0.001 by Manhattan length collapses to zero.
    public class RadialGradientAxesTests
    {
        [Fact]
        public void ConjugateHalfDiametersGiveThePrincipalRadiiAndPerpendicularOnesStay()
        {
            // The ellipse with radii 5 and 3 along x and y, seen through the diameters at 45 degrees.
            double r = System.Math.Sqrt(2);
            Assert.True(TxAp.jm7C(new Vector2D(5 / r, 3 / r), new Vector2D(-5 / r, 3 / r), out Vector2D major, out Vector2D minor));
            Assert.Equal(5, major.X, 6);
            Assert.Equal(0, major.Y, 6);
            Assert.Equal(0, minor.X, 6);
            Assert.Equal(3, System.Math.Abs(minor.Y), 6);

            // Already perpendicular: reported as unchanged.
            Assert.False(TxAp.jm7C(new Vector2D(4, 0), new Vector2D(0, 2), out major, out minor));
            Assert.Equal(new Vector2D(4, 0), major);
            Assert.Equal(new Vector2D(0, 2), minor);

            // A degenerate axis collapses to zero.
            Assert.True(TxAp.jm7C(new Vector2D(0, 0), new Vector2D(0, 2), out major, out minor));
            Assert.Equal(Vector2D.Zero, major);
            Assert.Equal(new Vector2D(0, 2), minor);

            // It collapses only below 0.001 by Manhattan length: 0.0012 (0.00085 straight) stays, 0.0009 goes.
            Assert.True(TxAp.jm7C(new Vector2D(0.0006, 0.0006), new Vector2D(0, 1), out major, out minor));
            Assert.NotEqual(Vector2D.Zero, major);
            Assert.True(TxAp.jm7C(new Vector2D(0.0004, 0.0005), new Vector2D(0, 1), out major, out minor));
            Assert.Equal(Vector2D.Zero, major);
        }
    }
}
