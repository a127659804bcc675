using System.Linq;
using MelsaVan;
using Xunit;

namespace Quaratia.Tests
{
    // Right-to-left text: a text takes the direction of its first character that is not punctuation or white space,
    // and is split into runs of each direction; right-to-left letters are the ranges of the readable CharExtensions.
    public class ReadingDirectionTests
    {
        [Fact]
        public void ADigitIsNoRightToLeftLetterAndDoesNotJoinARightToLeftRun()
        {
            Assert.Equal(ReadingDirection.LeftToRight, "5\u05D0".DetectReadingDirection());
            Assert.Equal(ReadingDirection.RightToLeft, ", \u05D0".DetectReadingDirection());
            var runs = "\u05D05".SplitByReadingDirection().Select(run => (run.First, run.Second)).ToList();
            Assert.Equal(new[] { ("\u05D0", ReadingDirection.RightToLeft), ("5", ReadingDirection.LeftToRight) }, runs);
        }
    }
}
