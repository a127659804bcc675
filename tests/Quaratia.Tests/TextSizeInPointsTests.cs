using Utilities.Numerics;
using Xunit;

namespace Quaratia.Tests
{
    // Text style toolbar: the selection's font size, letter and line spacing are kept in pixels and shown in points
    // (MqYG.cqY3 GetSelectionStyle), and the text layout turns points back into pixels (dqhE.oqhG); a value the
    // selection does not share (null) stays blank rather than becoming zero.
    public class TextSizeInPointsTests
    {
        [Fact]
        public void SixteenPixelsShowAsTwelvePointsAndAMixedValueStaysBlank()
        {
            Assert.Equal(12.0, NumericExtensions.PixelsToPoints((double?)16.0));
            Assert.Equal(16.0, NumericExtensions.PointsToPixels(12.0), 9);
            Assert.Equal(10.5, NumericExtensions.PixelsToPoints(NumericExtensions.PointsToPixels(10.5)), 9);
            Assert.Null(NumericExtensions.PixelsToPoints((double?)null));
        }
    }
}
