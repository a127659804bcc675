using System.IO;
using Errors;
using TempStorage;
using Xunit;

namespace Quaratia.Tests
{
    // Temporary storage: each run gets its own folder under one shared temp root; clean-up removes only that folder.
    public class SessionTempFolderTests
    {
        [Fact]
        public void CleanupRemovesTheSessionFolderKeepsTheRootAndClosesThePaths()
        {
            TempFolders.Initialize();
            string root = TempFolders.RootPath;
            string session = TempFolders.SessionPath;
            Assert.Equal(root, Path.GetDirectoryName(session));
            File.WriteAllText(Path.Combine(session, "part.tmp"), "x");

            TempFolders.Cleanup();

            Assert.False(Directory.Exists(session));
            Assert.True(Directory.Exists(root));
            Assert.Throws<ApplicationStateException>(() => TempFolders.SessionPath);
            Assert.Throws<ApplicationStateException>(() => TempFolders.RootPath);
        }
    }
}
