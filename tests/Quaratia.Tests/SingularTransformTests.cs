using Xunit;

namespace Quaratia.Tests
{
    // Shape overlap (build B): h2cz(NaN) is the singular-matrix test the overlap check makes before inverting, as build A's FVKQ and build C's IsSingular.
    public class SingularTransformTests
    {
        [Fact]
        public void AMatrixThatSqueezesThePlaneOntoALineIsSingularThoughNoPartIsNaN()
        {
            NU7.LU5 scale = NU7.LU5.s2Ii();
            scale.L2Ij(2);
            scale.W2Ic(3);
            Assert.False(scale.h2cz(double.NaN));

            // Both rows (1, 1).
            NU7.LU5 flat = NU7.LU5.s2Ii();
            flat.U2IO(1);
            flat.e2Iq(1);
            Assert.True(flat.h2cz(double.NaN));
        }
    }
}
