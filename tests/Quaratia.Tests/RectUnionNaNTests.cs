using Xunit;

namespace Quaratia.Tests
{
    // Build C's rect union (exQj.dxQC.Em6r, the twin of build A's first-commit PAZt.zAZk) passes over only the NaN
    // rect, whose every component is NaN (A's xA4n, whose C twin sites call LWyC); a rect with one NaN component is
    // not passed over, so the NaN reaches the union as it does in A.
    public class RectUnionNaNTests
    {
        [Fact]
        public void OnlyTheAllNaNRectIsPassedOver()
        {
            var other = new gxqi.Qxqy(0d, 0d, 10d, 10d);
            Assert.Equal(other, exQj.dxQC.Em6r(new gxqi.Qxqy(double.NaN, double.NaN, double.NaN, double.NaN), other));
            Assert.True(double.IsNaN(exQj.dxQC.Em6r(new gxqi.Qxqy(5d, 5d, double.NaN, 10d), other).Width));
        }
    }
}
