using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Quaratia.IO;
using Xunit;

namespace Quaratia.Tests
{
    // Save document: the paged store's header (file tree, each file's key, id, page ranges, start page and length) is written as JSON.
    public class StoreHeaderWriteTests
    {
        // Property names are the program's hidden strings; the test only passes them through.
        private static string Name(int id) => wxDc.FxDB.bJku(id);

        [Fact]
        public void FileRecordsKeepTheirPageRangesAndOmitAMissingStartPage()
        {
            var chained = new XVU.lVX { Key = new[] { "pages", "p1.xml" }, Id = 7, Length = 40000,
                PageRanges = new[] { new VNQ.sNA(3, 5), new VNQ.sNA(10, 2) } };
            var started = new XVU.lVX { Key = new[] { "pages", "p2.xml" }, Id = 8, Length = 12,
                PageRanges = new VNQ.sNA[0], StartPage = 12 };
            // Every group gets both collections: the JSON null literal is a hidden string, which the
            // decoder stand-in does not give.
            var header = new AVV.qVP();
            header.Root.Name = "root";
            header.Root.Items = new Dictionary<string, XVU.lVX>();
            header.Root.ChildGroups = new Dictionary<string, cVI.aV1>
            {
                { "pages", new cVI.aV1 { Name = "pages", ChildGroups = new Dictionary<string, cVI.aV1>(),
                    Items = new Dictionary<string, XVU.lVX> { { "p1.xml", chained }, { "p2.xml", started } } } }
            };

            var text = new StringWriter();
            FileTreeSerialization.FileTreeSummaryWriter.WriteTree(header, new CompactJsonWriter(text));
            JObject json = JObject.Parse(text.ToString());

            var root = (JObject)json[Name(224106)];
            Assert.Equal("root", (string)root[Name(74476)]);
            Assert.Empty((JObject)root[Name(184766)]);
            var pages = (JObject)root[Name(224146)]["pages"];
            Assert.Equal("pages", (string)pages[Name(74476)]);
            Assert.Empty((JObject)pages[Name(224146)]);

            var first = (JObject)pages[Name(184766)]["p1.xml"];
            Assert.Equal(new[] { "pages", "p1.xml" }, first[Name(118346)][Name(224094)].ToObject<string[]>());
            Assert.Equal(7, (long)first[Name(223974)]);
            Assert.Equal(new[] { new[] { 3, 5 }, new[] { 10, 2 } }, first[Name(224018)].ToObject<int[][]>());
            Assert.Null(first[Name(224042)]);
            Assert.Equal(40000, (long)first[Name(224064)]);

            var second = (JObject)pages[Name(184766)]["p2.xml"];
            Assert.Empty((JArray)second[Name(224018)]);
            Assert.Equal(12, (long)second[Name(224042)]);
            Assert.Equal(12, (long)second[Name(224064)]);

            Assert.Empty((JArray)json[Name(224118)][Name(224130)]);
        }
    }
}
