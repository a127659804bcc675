using System;
using Scalars;
using Scalars.Longs;
using Xunit;

namespace Quaratia.Tests
{
    // Save and open: the values kept in a document's object data (ids, numbers, flags, text) are stored as scalars of
    // their own kind only, and a stored number is read back as another number kind when the file's format allows it.
    public class StoredScalarValuesTests
    {
        [Fact]
        public void OnlySupportedKindsAreStoredAndNumbersWidenOnlyUpToTheConvertingFormat()
        {
            ScalarValue count = ScalarValue.TryCreate(5L);
            Assert.IsType<LongScalar>(count);
            Assert.Equal(5L, count.GetValue());

            // Up to format 50 a stored whole number reads as any number kind.
            fXY.SXF converting = iNq.lN7.aTbe;
            Assert.Equal(5.0, count.As<double>(converting));
            Assert.Equal(5, count.As<int>(converting));
            // Past it, the value comes back only as the kind it was stored as.
            var later = new fXY.SXF(50, 0, 0, 1);
            Assert.Equal(5L, count.As<long>(later));
            Assert.Throws<InvalidCastException>(() => count.As<double>(later));

            // Kinds outside the seven are refused, not widened; Create turns the refusal into an error.
            Assert.Null(ScalarValue.TryCreate((short)5));
            Assert.False(ScalarValue.IsSupportedType(typeof(short)));
            Assert.Throws<Exception>(() => ScalarValue.Create((object)(byte)1));

            // Missing text is stored as empty text.
            Assert.Equal("", ScalarValue.FromString(null).GetValue());
            // Empty text is stored too, as the shared empty value (it was null, so Create refused it).
            Assert.Equal("", ScalarValue.Create((object)"").GetValue());
        }
    }
}
