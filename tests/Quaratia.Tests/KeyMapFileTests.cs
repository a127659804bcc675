using System.IO;
using System.Text;
using KeyMapping;
using Quaratia.Constants;
using Xunit;

namespace Quaratia.Tests
{
    // Preferences, key map: the translation folder's key map file remaps shortcuts.
    public class KeyMapFileTests
    {
        private static Stream Text(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void EachLineMapsASourceShortcutToATarget()
        {
            var map = KeyMapFile.Parse(Text("# comment\n^[C] :: ^[V]\n~[F4] :: _\n"), out string error);

            Assert.Null(error);
            Assert.Equal(2, map.Count);
            Assert.Equal(AxKeys.Control | AxKeys.V, map[AxKeys.Control | AxKeys.C]);
            Assert.Equal(AxKeys.Alt | AxKeys.F4, map[AxKeys.Alt | AxKeys.F4]);
        }

        [Fact]
        public void ARepeatedSourceOrASingleColonFailsTheFileWithItsLine()
        {
            Assert.Null(KeyMapFile.Parse(Text("^[C] :: [A]\n^[C] :: [B]\n"), out string repeated));
            Assert.StartsWith("2", repeated);
            Assert.Null(KeyMapFile.Parse(Text("[A] : [B]\n"), out string colon));
            Assert.StartsWith("1", colon);
        }
    }
}
