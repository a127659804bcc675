using System;
using System.IO;
using FileHelpers;
using Xunit;

namespace Quaratia.Tests
{
    // Purge of old process-status files and folders (Logger.PurgeProcessStatus): what was last written
    // more than the given number of days ago goes, a folder with its contents; newer entries stay.
    public class OldFilePurgeTests
    {
        [Fact]
        public void OnlyEntriesOlderThanTheLimitAreDeleted()
        {
            string root = Path.Combine(Path.GetTempPath(), "tests8-purge-" + Guid.NewGuid());
            try
            {
                string files = Directory.CreateDirectory(Path.Combine(root, "files")).FullName;
                string oldFile = Path.Combine(files, "old.status");
                string newFile = Path.Combine(files, "new.status");
                File.WriteAllText(oldFile, "x");
                File.WriteAllText(newFile, "x");
                File.SetLastWriteTime(oldFile, DateTime.Now.AddDays(-31));

                FileUtils.DeleteOldFiles(files, 30.0);

                Assert.False(File.Exists(oldFile));
                Assert.True(File.Exists(newFile));

                string folders = Directory.CreateDirectory(Path.Combine(root, "folders")).FullName;
                string oldFolder = Directory.CreateDirectory(Path.Combine(folders, "old", "inner")).Parent.FullName;
                string newFolder = Directory.CreateDirectory(Path.Combine(folders, "new")).FullName;
                File.WriteAllText(Path.Combine(oldFolder, "inner", "a.txt"), "x");
                Directory.SetLastWriteTime(oldFolder, DateTime.Now.AddDays(-31));

                FileUtils.DeleteOldDirectories(folders, 30.0);

                Assert.False(Directory.Exists(oldFolder));
                Assert.True(Directory.Exists(newFolder));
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
