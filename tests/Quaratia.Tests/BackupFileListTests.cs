using System;
using System.IO;
using System.Linq;
using FileHelpers;
using Xunit;

namespace Quaratia.Tests
{
    // Autosave, backups and recover (the restore-backups dialog, TNew.BackupRecoveryDialog): the backups of one
    // document format are the files directly in the backup folder with that format's extension, in any case; the
    // copy saved from a backup is named after the backup without its folder and extension.
    public class BackupFileListTests
    {
        // The extension dot is one of the program's hidden strings; the test only passes it through.
        private static readonly string Dot = lLQ0.ELQe.ULf1(1512);

        [Fact]
        public void BackupsOfAFormatAreTheFolderFilesWithItsExtensionInAnyCase()
        {
            string root = Path.Combine(Path.GetTempPath(), "tests10-backups-" + Guid.NewGuid());
            try
            {
                string format = Dot + "rp";
                string backups = Directory.CreateDirectory(Path.Combine(root, "backups")).FullName;
                string older = Directory.CreateDirectory(Path.Combine(backups, "older")).FullName;
                string home = Path.Combine(backups, "Home - 1" + format);
                File.WriteAllText(home, "x");
                File.WriteAllText(Path.Combine(backups, "Shop - 2" + Dot + "RP"), "x");
                File.WriteAllText(Path.Combine(backups, "Shop - 2" + Dot + "rplib"), "x");
                File.WriteAllText(Path.Combine(older, "Cart - 3" + format), "x");

                string[] listed = FileUtils.GetFileInfos(new DirectoryInfo(backups), format, false)
                    .Select(file => file.Name).OrderBy(name => name, StringComparer.Ordinal).ToArray();

                Assert.Equal(new[] { "Home - 1" + format, "Shop - 2" + Dot + "RP" }, listed);
                Assert.Equal("Home - 1", FileUtils.FileName(home, false));
            }
            finally
            {
                if (Directory.Exists(root))
                {
                    Directory.Delete(root, true);
                }
            }
        }
    }
}
