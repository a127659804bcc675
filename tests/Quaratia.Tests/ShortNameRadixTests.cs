using Shared.Radix;
using Xunit;

namespace Quaratia.Tests
{
    // Generate prototype data (build B's compact writer CfP): each distinct key or value gets a short name, its counter in base 52.
    public class ShortNameRadixTests
    {
        [Fact]
        public void CounterNamesPutTheMostSignificantDigitFirstAndDecodeBack()
        {
            const RadixEncoder.Ordering order = RadixEncoder.Ordering.LowerUpperNumbers;
            string one = RadixEncoder.Encode(1, 52U, order);
            string zero = RadixEncoder.Encode(0, 52U, order);
            Assert.Equal(1, one.Length);
            Assert.Equal(one + zero, RadixEncoder.Encode(52, 52U, order));
            Assert.Equal(one + zero + zero, RadixEncoder.Encode(52 * 52, 52U, order));

            for (int counter = 1; counter < 3000; counter += 97)
            {
                Assert.Equal(counter, RadixEncoder.Decode(RadixEncoder.Encode(counter, 52U, order), 52, order));
            }
        }
    }
}
