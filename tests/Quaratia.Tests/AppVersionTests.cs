using Quaratia.Component.Versioning;
using Xunit;

namespace Quaratia.Tests
{
    // Check for updates: the installed and the offered versions are compared part by part.
    public class AppVersionTests
    {
        [Fact]
        public void DifferenceLevelNamesTheMostSignificantPartThatDiffers()
        {
            var installed = new AppVersion("10.2");
            Assert.Equal("10.2.0.0", installed.ToString());
            Assert.Equal(4, installed.GetDifferenceLevel(new AppVersion(11, 2)));
            Assert.Equal(3, installed.GetDifferenceLevel(new AppVersion(10, 3)));
            Assert.Equal(2, installed.GetDifferenceLevel(new AppVersion(10, 2, 7)));
            Assert.Equal(0, installed.GetDifferenceLevel(AppVersion.FromFileName("10.2.0.0.bin")));
        }
    }
}
