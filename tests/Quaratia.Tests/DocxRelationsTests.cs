using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaratia.Generators.FormattedDocument.Generators.DocxGenerator;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx): the images and links of the document, its numbering part and its RTF chunks are
    // written into its .rels part; links point outside the package, RTF chunks are marked as parts inside it.
    public class DocxRelationsTests
    {
        [Fact]
        public void GenerateAppendsEachRelationAndMarksLinksExternal()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string rels = Path.Combine(folder, "document.xml.rels");
            File.WriteAllText(rels, "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"/>");

            var collection = new RelationCollection(rels, Path.Combine(folder, "rels.tmp"));
            collection.Add(new Relation { ID = "rId1", Path = "media/image1.png", Type = RelationType.Image });
            collection.Add(new Relation { ID = "rId2", Path = "http://example.com/", Type = RelationType.Hyperlink });
            collection.Add(null);
            collection.Add(new Relation { ID = "rId3", Path = "numbering.xml", Type = RelationType.Numbering });
            collection.Add(new Relation { ID = "rId4", Path = "chunk1.rtf", Type = RelationType.RTF });
            collection.Generate();

            var written = XDocument.Load(rels).Root.Elements().ToList();
            Assert.False(File.Exists(collection.TmpXmlPath));
            Assert.Equal(4, written.Count);
            Assert.EndsWith("/relationships/image", (string)written[0].Attribute("Type"));
            Assert.Null(written[0].Attribute("TargetMode"));
            Assert.Equal("External", (string)written[1].Attribute("TargetMode"));
            Assert.Equal("media/image1.png", (string)written[0].Attribute("Target"));
            Assert.EndsWith("/relationships/numbering", (string)written[2].Attribute("Type"));
            Assert.Null(written[2].Attribute("TargetMode"));
            Assert.EndsWith("/relationships/aFChunk", (string)written[3].Attribute("Type"));
            Assert.Equal("Internal", (string)written[3].Attribute("TargetMode"));
            Directory.Delete(folder, true);
        }
    }
}
