using System.IO;
using System.Text;
using lIcW;
using Xunit;

namespace Quaratia.Tests
{
    // Package parts are written gzip-compressed, told apart from plain parts by their header, and read back.
    public class GZipPackagePartTests
    {
        [Fact]
        public void CompressedPartIsRecognisedAndReadsBackWhilePlainDataIsNot()
        {
            byte[] text = Encoding.UTF8.GetBytes("<page id=\"1\">" + new string('a', 500) + "</page>");
            var written = new MemoryStream();
            using (Stream output = StreamExtensions.CreateGZipOutput(written))
            {
                output.Write(text, 0, text.Length);
            }
            var stored = new MemoryStream(written.ToArray());
            Assert.True(stored.Length < text.Length);

            stored.Position = 5;
            Assert.True(StreamExtensions.IsGZip(stored));
            Assert.Equal(0, stored.Position);
            using (Stream input = StreamExtensions.CreateGZipInput(stored))
            {
                Assert.Equal(text, StreamExtensions.ToByteArray(input));
            }

            var plain = new MemoryStream(text);
            Assert.False(StreamExtensions.IsGZip(plain));
            Assert.False(StreamExtensions.IsGZip(new MemoryStream(new byte[] { 31 })));
        }
    }
}
