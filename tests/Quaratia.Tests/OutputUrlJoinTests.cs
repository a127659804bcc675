using FileHelpers;
using Xunit;

namespace Quaratia.Tests
{
    // Generate HTML prototype: the output folder and page addresses are joined from parts with '/', and a file name is taken from a URL.
    public class OutputUrlJoinTests
    {
        [Fact]
        public void PartsAreJoinedWithSlashesWithoutATrailingOneAndTheLastSegmentIsTheFileName()
        {
            Assert.Equal("out/site/pages", FileUtils.CombineUrl("out", "site", "pages/"));
            Assert.Equal("", FileUtils.CombineUrl());
            Assert.Equal("lib.v2.rplib", FileUtils.UrlFileNameWithExtension("https://host/libs/lib.v2.rplib"));
            Assert.Equal("lib.v2.rplib", FileUtils.UrlFileNameWithExtension("lib.v2.rplib"));
        }
    }
}
