using System.IO;
using Xunit;

namespace Quaratia.Tests
{
    // C's debug settings a3j.f3C (B's OXk.DebugSettings, the readable DebugTools.DebugSettings): with no settings file, the default-on switches stay on.
    public class DebugSettingsDefaultsTests
    {
        [Fact]
        public void WithoutASettingsFileTheDefaultOnSwitchesAreOn()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            a3j.f3C.XTQ1(folder);
            a3j.f3C.GTQH(folder);

            Assert.True(a3j.f3C.oTQS());
            Assert.True(a3j.f3C.TTQY());
            Assert.True(a3j.f3C.WTQF());
        }
    }
}
