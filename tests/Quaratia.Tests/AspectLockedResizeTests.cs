using Quaratia.Platform;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Resizing with the aspect ratio kept: a typed width or height, or a dragged corner, carries the other side
    // in the widget's proportion.
    public class AspectLockedResizeTests
    {
        private static (double, double) Constrain(double dx, double dy, MovementFreedom freedom, Orientation orientation = Orientation.None)
        {
            var delta = new Vector2D(dx, dy);
            delta.ConstrainToAspect(new gxqi.Qxqy(0, 0, 100, 50), freedom, orientation);
            return (delta.X, delta.Y);
        }

        [Fact]
        public void TheFreeSideLeadsAndTheOtherFollowsAtTwoToOne()
        {
            // A 100 x 50 widget: 50 more width brings 25 more height, 10 more height brings 20 more width.
            Assert.Equal((50.0, 25.0), Constrain(50, 0, MovementFreedom.Horizontal));
            Assert.Equal((20.0, 10.0), Constrain(0, 10, MovementFreedom.Vertical));

            // A corner drag follows the width, or the height when the height is the locked side...
            Assert.Equal((30.0, 15.0), Constrain(30, 99, MovementFreedom.All));
            Assert.Equal((40.0, 20.0), Constrain(99, 20, MovementFreedom.All, Orientation.Vertical));

            // ...or, locked horizontally, whichever side asks for the larger size.
            Assert.Equal((40.0, 20.0), Constrain(10, 20, MovementFreedom.All, Orientation.Horizontal));
            Assert.Equal((60.0, 30.0), Constrain(60, 10, MovementFreedom.All, Orientation.Horizontal));
        }
    }
}
