using System.Collections.Generic;
using Xunit;

namespace Quaratia.Tests
{
    // Build A's mVap.UVR3 finds the item itself, as B's jHD.K21J and C's zgc.RT4C do at the same callers
    // (P17A.NextRun / I2u.NextRun, V1k9.a1kT / B5e.nqED): a run finds its own place among runs equal to it.
    public class SequenceIndexOfSameItemTests
    {
        [Fact]
        public void AnEqualItemBeforeItIsPassedOver()
        {
            string first = new string('x', 1), second = new string('x', 1);

            Assert.Equal(1, eVaz.mVap.UVR3(new List<string> { first, second }, second));
        }
    }
}
