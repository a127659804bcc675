using System;
using Xunit;

namespace Quaratia.Tests
{
    // Test mode's run of the files of a folder (C's aUS.hUM.oTmc, build A's WVZH.gVZ9.CatchPoint): a test case that throws stops the run, its exception reaches the caller.
    public class RunReportTestCaseTests
    {
        [Fact]
        public void AnExceptionFromATestCaseReachesTheCaller()
        {
            Assert.Throws<InvalidOperationException>(() => aUS.hUM.oTmc("case", () => throw new InvalidOperationException()));
        }
    }
}
