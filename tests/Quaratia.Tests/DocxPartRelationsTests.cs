using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaratia.Generators.FormattedDocument.Generators.DocxGenerator;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx): the numbering part and the RTF chunks are linked in the .rels part as parts of the package.
    public class DocxPartRelationsTests
    {
        [Fact]
        public void NumberingAndRtfChunksGetTheirOwnTypesAndStayInsideThePackage()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string rels = Path.Combine(folder, "document.xml.rels");
            File.WriteAllText(rels, "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"/>");

            var collection = new RelationCollection(rels, Path.Combine(folder, "rels.tmp"));
            collection.Add(new Relation { ID = "rId1", Path = "numbering.xml", Type = RelationType.Numbering });
            collection.Add(new Relation { ID = "rId2", Path = "chunk1.rtf", Type = RelationType.RTF });
            collection.Generate();

            var written = XDocument.Load(rels).Root.Elements().ToList();
            Assert.EndsWith("/relationships/numbering", (string)written[0].Attribute("Type"));
            Assert.Null(written[0].Attribute("TargetMode"));
            Assert.EndsWith("/relationships/aFChunk", (string)written[1].Attribute("Type"));
            Assert.Equal("Internal", (string)written[1].Attribute("TargetMode"));
            Directory.Delete(folder, true);
        }
    }
}
