using System;
using System.IO;
using System.Linq;
using PackageExtensions;
using PackageKeys;
using Quaratia.IO;
using Xunit;

namespace Quaratia.Tests
{
    // Package store: a stored file is copied into another store under a new key, with its content and its last write time.
    public class PackageFileCopyTests
    {
        [Fact]
        public void TheCopyHasTheSameBytesAndWriteTime()
        {
            string package = Guid.NewGuid().ToString();
            var sourceKey = new PackageKey(new[] { "packages", package, "page1.xml" });
            var targetKey = new PackageKey(new[] { "pages", "page1.xml" });
            var written = new DateTime(2021, 3, 4, 5, 6, 7);
            // Longer than one 4096-byte page, so the copy runs over a chain of pages.
            byte[] data = Enumerable.Range(0, 10000).Select(i => (byte)(i % 253)).ToArray();

            var source = new GVD.dVe(new MemoryStream(), AccessMode.ReadWrite);
            using (Stream output = source.sC5h(sourceKey.Path, written))
            {
                output.Write(data, 0, data.Length);
            }
            var target = new GVD.dVe(new MemoryStream(), AccessMode.ReadWrite);

            source.CopyFile(sourceKey, target, targetKey);

            var copied = new MemoryStream();
            using (Stream input = target.NC5e(targetKey.Path))
            {
                input.CopyTo(copied);
            }
            Assert.Equal(data, copied.ToArray());
            Assert.Equal(written, target.LTgI(targetKey.Path).LastWriteTime);
        }
    }
}
