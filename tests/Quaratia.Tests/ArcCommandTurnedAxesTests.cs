using System;
using System.Linq;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // SVG path arcs (build C's path commands): a turned arc is mapped onto the unit circle by scaling along its turned
    // axes, as C's EllipticalSectorArcParameters does, so a turned circle is still cut where it crosses its own axes.
    public class ArcCommandTurnedAxesTests
    {
        [Fact]
        public void ATurnedCircleArcFrom30To150DegreesIsCutOnlyAtTheTop()
        {
            var arc = new vx7d.Vx7x(new global::Quaratia.SizeD(2d, 2d), false, true, new Vector2D(-Math.Sqrt(3d), 1d), 45d);
            var start = new Vector2D(Math.Sqrt(3d), 1d);
            var pieces = arc.UmAz(ref start).ToList();
            Assert.Equal(2, pieces.Count);
            Assert.Equal(0d, pieces[0].VWT5.X, 6);
            Assert.Equal(2d, pieces[0].VWT5.Y, 6);
            Assert.Equal(-Math.Sqrt(3d), pieces[1].VWT5.X, 6);
            Assert.Equal(1d, pieces[1].VWT5.Y, 6);
        }
    }
}
