using Xunit;

namespace Quaratia.Tests
{
    // Build C's zgc.mTq7 copies a sequence that may be missing into a list, as build B's first-commit twin
    // jHD.j2ek does at the same callers (an edit with nothing to select hands over null, and the editor goes
    // on to its other choices).
    public class NullSourceListTests
    {
        [Fact]
        public void AMissingSourceGivesAnEmptyList()
        {
            Assert.Empty(Wgh.zgc.mTq7<string>(null));
            Assert.Equal(new[] { "a", "b" }, Wgh.zgc.mTq7(new[] { "a", "b" }).ToArray());
        }
    }
}
