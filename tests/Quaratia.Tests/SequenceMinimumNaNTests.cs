using Xunit;

namespace Quaratia.Tests
{
    // Build C's sequence helper takes the smallest value as build B's first-commit twin (FHt.jHD.g212) does: a NaN
    // after the first value loses every comparison and is passed over; a NaN first value stays the result.
    public class SequenceMinimumNaNTests
    {
        [Fact]
        public void ANaNAfterTheFirstValueIsPassedOver()
        {
            Assert.Equal(1.0, Wgh.zgc.qT4q(new[] { 3.0, double.NaN, 1.0, 2.0 }));
            Assert.True(double.IsNaN(Wgh.zgc.qT4q(new[] { double.NaN, 1.0 })));
        }
    }
}
