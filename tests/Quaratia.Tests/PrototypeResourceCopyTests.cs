using System;
using System.Collections.Generic;
using System.IO;
using FileHelpers;
using Xunit;

namespace Quaratia.Tests
{
    // Generate HTML prototype: the player's resource folder is copied into the output folder, sub-folders too,
    // over the files of an earlier run, less the script sources that are joined into one file instead.
    public class PrototypeResourceCopyTests
    {
        [Fact]
        public void EveryLevelIsCopiedOverOldFilesLessTheFilteredOnes()
        {
            string root = Path.Combine(Path.GetTempPath(), "testsA-resources-" + Guid.NewGuid());
            try
            {
                string source = Directory.CreateDirectory(Path.Combine(root, "resources")).FullName;
                string player = Directory.CreateDirectory(Path.Combine(source, "scripts", "player")).FullName;
                Directory.CreateDirectory(Path.Combine(source, "css", "images"));
                File.WriteAllText(Path.Combine(source, "start.html"), "new start");
                File.WriteAllText(Path.Combine(source, "css", "images", "close.png"), "png");
                File.WriteAllText(Path.Combine(player, "events.js"), "joined");
                File.WriteAllText(Path.Combine(player, "messages.js"), "joined");
                File.WriteAllText(Path.Combine(player, "legacy.js"), "kept");

                string target = Directory.CreateDirectory(Path.Combine(root, "output")).FullName;
                File.WriteAllText(Path.Combine(target, "start.html"), "old start");

                var joined = new HashSet<string> { Path.Combine(player, "events.js"), Path.Combine(player, "messages.js") };
                FileUtils.CopyDirectory(source, target, entry => joined.Contains(entry.FullName));

                Assert.Equal("new start", File.ReadAllText(Path.Combine(target, "start.html")));
                Assert.Equal("png", File.ReadAllText(Path.Combine(target, "css", "images", "close.png")));
                Assert.Equal(new[] { Path.Combine(target, "scripts", "player", "legacy.js") },
                    Directory.GetFiles(Path.Combine(target, "scripts", "player")));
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
