using irxv;
using K7T;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Windowless controls, a mouse event passed down to a child control (as the native panel's DispatchToElement and
    // RouteMouseEvent pass it): inside the child's scope the event sits at the child's own coordinates, offset by the
    // child's position and then scaled by the display scale, and starts unclaimed; afterwards the event is back where
    // it was and stays claimed if the child or anyone before claimed it.
    public class ChildControlMouseRoutingTests
    {
        [Fact]
        public void TheChildSeesItsOwnCoordinatesAndAClaimOutlivesTheScope()
        {
            var e = new C7v(AxMouseButtons.Left, 1L, new srxh(130, 70), 0, 0, 0);
            var childOrigin = new srxh(100, 50);

            using (e.dqSJ(e.Location - childOrigin))
            using (e.aqS4(1d / 2))
            {
                Assert.Equal(new srxh(15, 10), e.Location);
                e.fqSw(true);
            }
            Assert.Equal(new srxh(130, 70), e.Location);
            Assert.True(e.BqSW());

            using (e.dqSJ(e.Location - childOrigin))
            {
                Assert.False(e.BqSW());
            }
            Assert.True(e.BqSW());
        }

        // The wheel amounts round away from zero, so any fractional wheel or touchpad movement scrolls the canvas
        // by at least one unit, and a copy made for another control keeps them.
        [Fact]
        public void AFractionalWheelMovementCountsAsAWholeUnit()
        {
            var wheel = new C7v(AxMouseButtons.None, 1L, new srxh(5, 5), 0.2, -0.2, 0);
            Assert.Equal(new srxh(1, -1), wheel.zqSL());
            Assert.Equal(new srxh(1, -1), new C7v(wheel, new srxh(0, 0)).zqSL());
        }
    }
}
