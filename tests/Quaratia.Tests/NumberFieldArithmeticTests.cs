using mFi;
using Xunit;

namespace Quaratia.Tests
{
    // Number fields (position, size, rotation…): a typed sum is worked out before the value is taken.
    public class NumberFieldArithmeticTests
    {
        [Fact]
        public void PowerBindsTighterThanProductAndBracketsGroup()
        {
            Assert.Equal(98, Formatting.ParseFloat("2*(3+4)^2", false));
            Assert.Equal(9, Formatting.ParseFloat("(1+2)*3", false));
            Assert.Equal(5, Formatting.ParseFloat("8-2-1", false));
            Assert.Equal(7, Formatting.ParseFloat("8-2+1", false));
            Assert.Equal(2, Formatting.ParseFloat("8/2/2", false));
            Assert.Equal(4, Formatting.ParseFloat("7/2", true));
        }

        [Fact]
        public void ABareNumberOrAnInfiniteResultIsLeftToTheField()
        {
            Assert.Null(Formatting.ParseFloat("5", false));
            Assert.Null(Formatting.ParseFloat("1/0", false));
        }
    }
}
