using System.IO;
using IVT;
using Xunit;

namespace Quaratia.Tests
{
    // Welcome screen and recent files (build C's IVT.HVG, as build B's first-commit Gfg.FileHelper and build A's
    // FileHelpers.FileUtils give it when run): the extension is the last dot after the name's first character,
    // so a name that starts with the dot has none and is kept whole.
    public class FileNameExtensionTests
    {
        // The extension dot is one of the program's hidden strings; the test only passes it through.
        private static readonly string Dot = wxDc.FxDB.bJku(1512);

        [Fact]
        public void ANameThatStartsWithTheDotHasNoExtension()
        {
            string folder = "docs" + Path.DirectorySeparatorChar;
            Assert.Equal("", HVG.Extension(folder + Dot + "svg"));
            Assert.Equal(folder + Dot + "svg", HVG.RemoveExtension(folder + Dot + "svg"));
            Assert.Equal(Dot + "svg", HVG.RemoveExtension(Dot + "svg"));
            Assert.Equal(Dot + "gz", HVG.Extension(folder + "a" + Dot + "tar" + Dot + "gz"));
            Assert.Equal(folder + "a" + Dot + "tar", HVG.RemoveExtension(folder + "a" + Dot + "tar" + Dot + "gz"));
        }
    }
}
