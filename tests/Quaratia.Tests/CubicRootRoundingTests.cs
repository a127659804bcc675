using Xunit;

namespace Quaratia.Tests
{
    // Curve math (build A's cubic solver AVl4.GVl5): distinct roots come out rounded to six decimals and only where the polynomial is within 0.01 of zero, as build B's first-commit SHr.gHy.
    public class CubicRootRoundingTests
    {
        [Fact]
        public void ThreeRealRootsAreRoundedToSixDecimals()
        {
            // 3x³ − 4x² − 5x + 2 = (3x − 1)(x − 2)(x + 1).
            var solver = new AVl4.GVl5(new global::Algebra.Polynomial(new double[] { 2, -5, -4, 3 }));
            solver.jVl8();

            Assert.Equal(new[] { -1.0, 0.333333, 2.0 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(solver.VisibleValues(), v => v)));
        }
    }
}
