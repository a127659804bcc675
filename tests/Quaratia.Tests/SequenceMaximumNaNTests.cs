using Xunit;

namespace Quaratia.Tests
{
    // Build C's sequence helper takes the largest value as build B's first-commit twin (FHt.jHD.k21I) does: a NaN
    // first value loses every comparison and stays the result; a NaN after it is passed over.
    public class SequenceMaximumNaNTests
    {
        [Fact]
        public void ANaNFirstValueStaysTheResult()
        {
            Assert.True(double.IsNaN(Wgh.zgc.lT4i(new[] { double.NaN, 1.0 })));
            Assert.Equal(3.0, Wgh.zgc.lT4i(new[] { 1.0, double.NaN, 3.0, 2.0 }));
        }
    }
}
