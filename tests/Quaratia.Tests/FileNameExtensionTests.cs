using System.IO;
using IVT;
using Xunit;

namespace Quaratia.Tests
{
    // Welcome screen and recent files (build C's IVT.HVG, as build B's first-commit Gfg.FileHelper): the
    // extension is found from the last segment's start, so a name that starts with the dot is all extension
    // and losing it leaves the folder part.
    public class FileNameExtensionTests
    {
        // The extension dot is one of the program's hidden strings; the test only passes it through.
        private static readonly string Dot = wxDc.FxDB.bJku(1512);

        [Fact]
        public void ANameThatStartsWithTheDotIsAllExtension()
        {
            string folder = "docs" + Path.DirectorySeparatorChar;
            Assert.Equal(Dot + "svg", HVG.Extension(folder + Dot + "svg"));
            Assert.Equal(folder, HVG.RemoveExtension(folder + Dot + "svg"));
            Assert.Equal(Dot + "svg", HVG.RemoveExtension(Dot + "svg"));
            Assert.Equal(Dot + "gz", HVG.Extension(folder + "a" + Dot + "tar" + Dot + "gz"));
        }
    }
}
