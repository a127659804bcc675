using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build C's zgc.vTqG joins two sequences as they are, as the readable Seq.Concat, build A's mVap.IV74
    // and build B's jHD.b2e3 do at the same callers (a widget's children followed by its inline links).
    public class SequenceConcatTests
    {
        [Fact]
        public void RepeatedItemsAreKept()
        {
            var joined = Wgh.zgc.vTqG(new[] { "a", "b", "a" }, new[] { "b" });

            Assert.Equal(new[] { "a", "b", "a", "b" }, joined.ToArray());
        }
    }
}
