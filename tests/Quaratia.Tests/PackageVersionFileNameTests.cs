using Xunit;

namespace Quaratia.Tests
{
    // Opening a build A package: the newest stored version is found from its part names, which are version file names,
    // so the version is read from the name without its extension (as build C's SXF.HTv8 and AppVersion.FromFileName).
    public class PackageVersionFileNameTests
    {
        [Fact]
        public void AVersionFileNameGivesItsVersion()
        {
            var version = tV0a.TV0l.NV0k("10.2.0.3.bin");

            Assert.Equal(0, version.aV0C(new tV0a.TV0l(10, 2, 0, 3)));
        }
    }
}
