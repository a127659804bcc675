using Xunit;

namespace Quaratia.Tests
{
    // Vector shapes (build B): a transform's k2ct is its determinant, of which the stroke width takes the square root, as build C's twin reads AffineTransform.Determinant.
    public class AffineDeterminantTests
    {
        [Fact]
        public void AScaleOfTwoByThreeHasDeterminantSix()
        {
            NU7.LU5 scale = NU7.LU5.s2Ii();
            scale.L2Ij(2);
            scale.W2Ic(3);
            Assert.Equal(6, scale.k2ct(), 9);
        }
    }
}
