using System.IO;
using ifn;
using Xunit;

namespace Quaratia.Tests
{
    // A build B JSON writer closes its body with the text output's formatted write and no arguments (as build A's
    // writer writes "]}" there): the text goes out as it is, braces included, and is not read as a format.
    public class JsonTextOutputTests
    {
        [Fact]
        public void FormattedWriteWithoutArgumentsWritesTheTextAsItIs()
        {
            var text = new StringWriter();

            new jfx(text).q2RR("]}", new object[0]);

            Assert.Equal("]}", text.ToString());
        }
    }
}
