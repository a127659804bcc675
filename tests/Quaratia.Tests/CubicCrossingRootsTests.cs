using System.Linq;
using Numerics;
using SHr;
using Xunit;

namespace Quaratia.Tests
{
    // Where a line crosses a cubic curve (build B): the curve's real roots within its span, a touching root not counted as a crossing.
    public class CubicCrossingRootsTests
    {
        // Set up as ErKC.inVQ does: bounds 0..1, solve, then read the roots.
        private static gHy Solve(params double[] coefficientsConstantFirst)
        {
            var solver = new gHy(new Polynomial(coefficientsConstantFirst));
            solver.SetBounds(0.0, 1.0);
            solver.b2EE();
            return solver;
        }

        private static double[] Sorted(System.Collections.Generic.IEnumerable<double> roots)
        {
            return roots.OrderBy(x => x).ToArray();
        }

        [Fact]
        public void ThreeOneAndTouchingRootsAreFoundAndOnlyCrossingsInsideTheSpanCount()
        {
            // (t - 0.25)(t - 0.5)(t - 2): three real roots, the one at 2 lies past the curve's end.
            var three = Sorted(Solve(-0.25, 1.625, -2.75, 1).GetSignChangingRoots());
            Assert.Equal(2, three.Length);
            Assert.Equal(0.25, three[0], 5);
            Assert.Equal(0.5, three[1], 5);

            // (t - 0.5)(t^2 + 1): a single real root.
            var one = Sorted(Solve(-0.5, 1, -0.5, 1).GetSignChangingRoots());
            Assert.Single(one);
            Assert.Equal(0.5, one[0], 5);

            // (t - 0.5)^2 (t - 0.8): the line touches at 0.5 and crosses at 0.8.
            var touching = Solve(-0.2, 1.05, -1.8, 1);
            var all = Sorted(touching.GetRoots());
            Assert.Equal(2, all.Length);
            Assert.Equal(0.5, all[0], 5);
            Assert.Equal(0.8, all[1], 5);
            var crossings = Sorted(touching.GetSignChangingRoots());
            Assert.Single(crossings);
            Assert.Equal(0.8, crossings[0], 5);
        }
    }
}
