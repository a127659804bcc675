using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaratia.Generators.FormattedDocument.Generators.DocxGenerator;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx): the images and links of the document are written into its .rels part.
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
            collection.Generate();

            var written = XDocument.Load(rels).Root.Elements().ToList();
            Assert.False(File.Exists(collection.TmpXmlPath));
            Assert.Equal(2, written.Count);
            Assert.EndsWith("/relationships/image", (string)written[0].Attribute("Type"));
            Assert.Null(written[0].Attribute("TargetMode"));
            Assert.Equal("External", (string)written[1].Attribute("TargetMode"));
            Assert.Equal("media/image1.png", (string)written[0].Attribute("Target"));
            Directory.Delete(folder, true);
        }
    }
}
