using FxAX;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Radial gradient fills: a gradient ellipse's axis collapses to zero only when its Manhattan length is below 0.001.
    public class GradientAxisCollapseTests
    {
        [Fact]
        public void AnAxisOf0Point0012ByManhattanLengthIsKeptAndOneOf0Point0009Collapses()
        {
            Assert.True(TxAp.jm7C(new Vector2D(0.0006, 0.0006), new Vector2D(0, 1), out Vector2D first, out Vector2D second));
            Assert.NotEqual(Vector2D.Zero, first);

            Assert.True(TxAp.jm7C(new Vector2D(0.0004, 0.0005), new Vector2D(0, 1), out first, out second));
            Assert.Equal(Vector2D.Zero, first);
            Assert.Equal(new Vector2D(0, 1), second);
        }
    }
}
