using Xunit;

namespace Quaratia.Tests
{
    // Build B's undefined size as the twin sites have them: wrnp.qcIW is the undefined size (A's Size2D.Unset
    // kMcn, C's SizeD.Undefined tWuQ at PlatformEnumExtensions.cs:1284 / FxAY.cs:69 where B's i5Q.cs:1151 and
    // drKR.cs:62 have qcIW), and XcIQ tests it as A's YMcw does (gO41.cs:726 where GroupElement.cs:659 has XcIQ),
    // so a group's default zero size (ncIT, A's OMcQ at gO41.cs:54) still sizes its fills.
    public class SizePointSentinelsBuildBTests
    {
        [Fact]
        public void OnlyAnUndefinedSizeFailsTheSizeCheck()
        {
            Assert.True(xrnm.wrnp.qcIW.XcIQ());
            Assert.False(xrnm.wrnp.ncIT.XcIQ());
            Assert.False(new xrnm.wrnp(-5d, 10d).XcIQ());
        }
    }
}
