using Xunit;

namespace Quaratia.Tests
{
    // Copy, paste and drop in build B (b5T.p5v over a Windows Forms data object): data is written and read with
    // format conversion, as build C's data object does (WinFormsDataObject's SetData, GetData and GetDataPresent by
    // format), so text put on as Unicode text is found under the plain text format.
    public class ClipboardFormatConversionTests
    {
        [Fact]
        public void UnicodeTextIsFoundUnderThePlainTextFormat()
        {
            // Made through reflection: naming the constructor here would need System.Windows.Forms, which the test
            // project does not reference.
            var data = (b5T.p5v)System.Activator.CreateInstance(typeof(b5T.p5v), new object[] { false });
            data.mqu0("UnicodeText", "pasted");

            Assert.True(data.mqub("Text"));
            Assert.Equal("pasted", data.OquX("Text"));
        }
    }
}
