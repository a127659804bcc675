using Platform.Versioning;
using Xunit;

namespace Quaratia.Tests
{
    // Open and save, which format a document has: the version read from a file's text is compared part by part as numbers
    // with the format versions the program knows (as the loaders compare it with xiV.HiK's: newer than this program,
    // older than a format change), and a part the text leaves out counts as zero.
    public class FormatVersionOrderTests
    {
        [Fact]
        public void PartsCompareAsNumbersMostSignificantFirstAndMissingPartsAreZero()
        {
            var saved = new VersionNumber("10.0.1");
            Assert.True(saved == new VersionNumber(10, 0, 1, 0));
            Assert.True(saved <= new VersionNumber(10, 0, 1, 0));

            Assert.True(new VersionNumber("10.0") > new VersionNumber("9.5.2.3700"));
            Assert.True(new VersionNumber(8, 0, 0, 3289) < new VersionNumber(8, 0, 5, 0));
            Assert.True(new VersionNumber(7, 1) >= new VersionNumber(7, 0, 3, 0));
        }
    }
}
