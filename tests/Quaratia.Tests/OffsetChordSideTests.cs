using System;
using Kxq3;
using NxqP;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Borders laid inside or outside a curved edge (pie borders, offset outlines): an arc offset too far inward
    // to stay an arc becomes its chord, moved to the same side, towards the arc's centre.
    public class OffsetChordSideTests
    {
        [Fact]
        public void AChordThatReplacesAnInwardArcMovesTowardsTheCentre()
        {
            var turningLeft = new kxqV(new Vector2D(10, 0), new Vector2D(0, 10), new Vector2D(0, 0), 10, false);

            var chord = Assert.IsType<txql>(turningLeft.xChP(12, true));

            double step = 12 / Math.Sqrt(2);
            Assert.Equal(10 - step, chord.kWTe.X, 6);
            Assert.Equal(-step, chord.kWTe.Y, 6);
            Assert.Equal(-step, chord.VWT5.X, 6);
            Assert.Equal(10 - step, chord.VWT5.Y, 6);
        }
    }
}
