using System.Text;
using XmlOutput;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx), the parts' XML writer (XmlOutput.RawXmlWriter, which writes the numbering
    // part): each end tag names the innermost element still open, and text can't carry markup characters into
    // the part (each becomes a character reference by its code).
    public class SpecXmlPartWriterTests
    {
        [Fact]
        public void ElementsCloseInnermostFirstAndTextLosesItsMarkupCharacters()
        {
            var output = new StringBuilder();
            using (var writer = new RawXmlWriter(output))
            {
                writer.WriteStartElement("w", "body");
                writer.WriteStartElement("w", "p");
                writer.WriteStartElement("w", "r");
                writer.WriteText("a<b & \"c\"");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.Flush();
            }

            // The element names and the text are plain; only the markup between them comes from hidden strings.
            string xml = output.ToString();
            int textAt = xml.IndexOf('a');
            Assert.True(0 <= xml.IndexOf("body") && xml.IndexOf("body") < xml.IndexOf('p') && xml.IndexOf('p') < xml.IndexOf('r') && xml.IndexOf('r') < textAt);

            string text = xml.Substring(textAt, xml.IndexOf('c') - textAt);
            Assert.DoesNotContain("<", text);
            Assert.DoesNotContain("&", text);
            Assert.DoesNotContain("\"", text);
            Assert.Contains("60", text);
            Assert.Contains("38", text);

            string ends = xml.Substring(xml.LastIndexOf('c') + 1);
            int r = ends.IndexOf('r'), p = ends.IndexOf('p'), body = ends.IndexOf("body");
            Assert.True(r >= 0 && r < p && p < body);
        }
    }
}
