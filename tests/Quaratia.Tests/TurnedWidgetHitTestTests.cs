using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Clicking on the canvas: a turned widget is hit inside its turned outline only, not inside the box it had before turning.
    public class TurnedWidgetHitTestTests
    {
        [Fact]
        public void AClickIsTurnedBackAboutTheCentreBeforeTheBoxTest()
        {
            // A 100 x 10 bar centred on (50, 50), turned 30 degrees clockwise on screen: its right end dips.
            var bar = new SxqS.SxqM(new gxqi.Qxqy(0, 45, 100, 10), new Vector2D(50, 50), 30);
            Assert.True(bar.Contains(new Vector2D(50, 50)));
            Assert.True(bar.Contains(new Vector2D(84.64, 70)));
            Assert.True(bar.Contains(new Vector2D(15.36, 30)));
            Assert.False(bar.Contains(new Vector2D(84.64, 30)));
            Assert.False(bar.Contains(new Vector2D(90, 50)));

            var level = new SxqS.SxqM(new gxqi.Qxqy(0, 45, 100, 10), new Vector2D(50, 50), 0);
            Assert.True(level.Contains(new Vector2D(90, 50)));
        }
    }
}
