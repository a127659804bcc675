using System;
using Xunit;

namespace Quaratia.Tests
{
    // Test mode's run of the files of a folder (C's Quaratia.Diagnostics.Logger.InScope, build A's WVZH.gVZ9.CatchPoint): a test case that throws stops the run, its exception reaches the caller.
    public class RunReportTestCaseTests
    {
        [Fact]
        public void AnExceptionFromATestCaseReachesTheCaller()
        {
            Assert.Throws<InvalidOperationException>(() => Quaratia.Diagnostics.Logger.InScope("case", new Action(() => throw new InvalidOperationException())));
        }
    }
}
