using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build A's Query.Union unites through its set type zVPW.PVPe; without PVPe.Union the call bound back to Query.Union itself and recursed until the stack overflowed.
    public class QuerySetUnionTests
    {
        [Fact]
        public void UnionKeepsEachValueOnceAndMatchesTheOtherSetOperations()
        {
            Assert.Equal(new[] { 1, 2, 3 }, Quaratia.Linq.Query.Union(new[] { 1, 2 }, new[] { 2, 3 }).OrderBy(x => x).ToArray());
            Assert.Equal(new[] { 1, 3 }, Quaratia.Linq.Query.Except(new[] { 1, 2, 3 }, new[] { 2 }).OrderBy(x => x).ToArray());
        }
    }
}
