using System;
using Quaratia.Versioning;
using Xunit;

namespace Quaratia.Tests
{
    // Save: folder storage stamps the current format version, and a document whose format is older
    // than the baseline has its obsolete files deleted (QuaratiaDocStreamWriteManager).
    public class SaveFormatVersionTests
    {
        [Fact]
        public void EightOneBuildNormalisesToLegacyWhichIsOlderThanTheBaseline()
        {
            Version opened = FormatVersions.Normalize(new Version(8, 1, 0, 3350));
            Assert.Same(FormatVersions.Legacy, opened);
            Assert.True(opened < FormatVersions.Baseline);
            Assert.False(FormatVersions.Current < FormatVersions.Baseline);
            Assert.Equal(iNq.lN7.TTb0().ToString(), FormatVersions.Current.ToString());
        }
    }
}
