using System.Linq;
using Searching;
using Xunit;

namespace Quaratia.Tests
{
    // Find: the text searcher lists every occurrence of a term.
    public class TextSearcherTests
    {
        [Fact]
        public void OverlappingHitsAreFoundAndCaseIsIgnoredWhenAsked()
        {
            var searcher = new TextSearcher();
            searcher.SetTerm("aa");
            Assert.Equal(new[] { 0, 1 }, searcher.Search("aaa").Select(m => m.Index).ToArray());

            searcher.SetTerm("AB");
            Assert.Empty(searcher.Search("xab"));
            searcher.SetCaseSensitive(false);
            searcher.SetBuffered(true);
            var hit = Assert.Single(searcher.Search("xab"));
            Assert.Equal(1, hit.Index);
            Assert.Equal(2, hit.Length);
        }
    }
}
