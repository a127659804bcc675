using System.Linq;
using Wgh;
using YgM;
using Xunit;

namespace Quaratia.Tests
{
    // Sorting by several keys (build C's OrderBy, ThenBy, ThenByDescending): later keys only break ties.
    public class MultiKeySortTests
    {
        [Fact]
        public void LaterKeysBreakTiesAndDescendingKeysRunLargestFirst()
        {
            var rows = new[] { "b2", "a1", "b1", "a2", "a3" };
            var byLetter = zgc.XTqv<string, char>(rows, new igb<string, char>(row => row[0]));

            Assert.Equal(new[] { "a3", "a2", "a1", "b2", "b1" },
                byLetter.ThenByDescending(new igb<string, char>(row => row[1])).ToArray());
            Assert.Equal(new[] { "a1", "a2", "a3", "b1", "b2" },
                byLetter.ThenBy(new igb<string, char>(row => row[1])).ToArray());
        }
    }
}
