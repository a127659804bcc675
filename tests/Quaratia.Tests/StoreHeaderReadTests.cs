using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace Quaratia.Tests
{
    // Open document: the paged store's header (its file tree, each file's page ranges, the free pages) is read from JSON.
    public class StoreHeaderReadTests
    {
        // Property names are the program's hidden strings; the test only passes them through.
        private static string Name(int id) => JsonConvert.ToString(wxDc.FxDB.bJku(id));

        private const string Skipped = "{\"a\":[1,{\"b\":[2],\"c\":3}],\"d\":{\"e\":null}}";

        [Fact]
        public void GroupsFilesPageRangesAndFreePagesAreReadAndUnknownValuesSkipped()
        {
            string file = "{" + Name(118346) + ":{" + Name(224094) + ":[\"pages\",\"p1.xml\"]},"
                + Name(223974) + ":7," + Name(224018) + ":[[3,5],[10,2]]," + Name(224064) + ":4096,"
                + Name(224080) + ":-1," + Name(223982) + ":\"2024-01-02T03:04:05\"}";
            string json = "{" + Name(224188) + ":" + Skipped + ","
                + Name(224106) + ":{" + Name(74476) + ":\"root\",\"extra\":" + Skipped + "," + Name(224146) + ":{\"pages\":{"
                + Name(74476) + ":\"pages\"," + Name(224146) + ":null," + Name(184766) + ":{\"p1.xml\":" + file + "}}},"
                + Name(184766) + ":null},"
                + Name(224118) + ":{" + Name(224130) + ":[[20,4],[12,1]]}}";

            var header = XVJ.zVk.WT3s(new JsonTextReader(new StringReader(json)));

            Assert.Equal("root", header.Root.Name);
            Assert.Null(header.Root.Items);
            var pages = header.Root.ChildGroups["pages"];
            Assert.Null(pages.ChildGroups);
            var item = Assert.Single(pages.Items).Value;
            Assert.Equal(new[] { "pages", "p1.xml" }, item.Key.Path);
            Assert.Equal(7, item.Id);
            Assert.Equal(new[] { new VNQ.sNA(3, 5), new VNQ.sNA(10, 2) }, item.PageRanges);
            Assert.Null(item.StartPage);
            Assert.Equal(4096, item.Length);
            Assert.Equal(uint.MaxValue, item.Crc32);
            Assert.Equal(new System.DateTime(2024, 1, 2, 3, 4, 5), item.LastWriteTime);
            Assert.Equal(new[] { new VNQ.sNA(20, 4), new VNQ.sNA(12, 1) }, header.Heap.Ranges.ToArray());
        }
    }
}
