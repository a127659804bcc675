using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using XmlOutput;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx): parts of the Word template (its section properties, its numbering part) are read
    // node by node and copied through XmlOutput.RawXmlWriter.CopyNode (vkr.DocumentInsertion, Dko.NumberingPart), so
    // what the template holds comes out unchanged: prefixed elements and attributes, empty elements closed where they
    // stand, comments, and text whose markup characters stay text.
    public class SpecTemplatePartCopyTests
    {
        [Fact]
        public void ACopiedPartReadsBackTheSameAsTheTemplate()
        {
            const string part =
                "<w:sectPr xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" w:rsidR=\"00A1\">" +
                "<w:pgSz w:w=\"11906\" w:h=\"16838\"/>" +
                "<w:pgMar w:top=\"1440\" w:right=\"1134\" w:bottom=\"1440\" w:left=\"1134\"/>" +
                "<!-- A4 -->" +
                "<w:footnotePr><w:t xml:space=\"preserve\"> Page &lt;1&gt; &amp; more </w:t></w:footnotePr>" +
                "<w:titlePg/>" +
                "</w:sectPr>";

            var output = new StringBuilder();
            var writer = new RawXmlWriter(output);
            using (XmlReader reader = XmlReader.Create(new StringReader(part)))
            {
                while (reader.Read())
                {
                    writer.CopyNode(reader);
                }
            }
            writer.Close();

            XElement copied = XElement.Parse(output.ToString(), LoadOptions.PreserveWhitespace);
            Assert.True(XNode.DeepEquals(XElement.Parse(part, LoadOptions.PreserveWhitespace), copied), output.ToString());
        }
    }
}
