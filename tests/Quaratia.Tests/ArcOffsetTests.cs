using Kxq3;
using NxqP;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Borders laid inside or outside a curved edge (pie borders, offset outlines): an arc moved sideways stays
    // concentric, on the side its direction of travel picks; one that would turn inside out becomes its chord, moved
    // the same way, towards the arc's centre.
    public class ArcOffsetTests
    {
        [Fact]
        public void AnOffsetArcKeepsItsCentreAndGrowsOrShrinksByTheDistance()
        {
            var centre = new Vector2D(0, 0);
            var turningLeft = new kxqV(new Vector2D(10, 0), new Vector2D(0, 10), centre, 10, false);

            var outer = (kxqV)turningLeft.xChP(2, false);
            Assert.Equal(12, outer.sW0o, 6);
            Assert.Equal(centre, outer.IW07);
            Assert.Equal(12, outer.kWTe.X, 6);
            Assert.Equal(0, outer.kWTe.Y, 6);
            Assert.Equal(0, outer.VWT5.X, 6);
            Assert.Equal(12, outer.VWT5.Y, 6);

            var inner = (kxqV)turningLeft.xChP(2, true);
            Assert.Equal(8, inner.sW0o, 6);
            Assert.Equal(8, inner.kWTe.X, 6);
            Assert.Equal(8, inner.VWT5.Y, 6);

            // The same edge travelled the other way has its sides swapped.
            var turningRight = new kxqV(new Vector2D(0, 10), new Vector2D(10, 0), centre, 10, true);
            Assert.Equal(8, ((kxqV)turningRight.xChP(2, false)).sW0o, 6);

            // 12 inward from a radius of 10 would pass the centre: the chord is moved instead.
            var chord = Assert.IsType<txql>(turningLeft.xChP(12, true));
            Assert.Equal(new Vector2D(-10, 10), chord.VWT5 - chord.kWTe);
            double step = 12 / System.Math.Sqrt(2);
            Assert.Equal(10 - step, chord.kWTe.X, 6);
            Assert.Equal(-step, chord.kWTe.Y, 6);
        }
    }
}
