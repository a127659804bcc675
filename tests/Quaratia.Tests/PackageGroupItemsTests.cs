using System.Collections.Generic;
using System.Linq;
using PackageEntries;
using PackageGroups;
using Xunit;

namespace Quaratia.Tests
{
    // Package store, file tree (readable PackageGroup): a group lists its own files, or with its sub-groups every
    // file, a group's files before those below it; a group name is found anywhere below, and a group with no
    // files and no sub-groups is empty.
    public class PackageGroupItemsTests
    {
        private static PackageEntry File(string name)
        {
            return new PackageEntry { Key = new[] { name } };
        }

        [Fact]
        public void NestedFilesFollowTheirGroupsAndNestedNamesAreFound()
        {
            var section = new PackageGroup { Name = "section", Items = new Dictionary<string, PackageEntry> { { "d", File("d") } } };
            var pages = new PackageGroup
            {
                Name = "pages",
                Items = new Dictionary<string, PackageEntry> { { "b", File("b") }, { "c", File("c") } },
                ChildGroups = new Dictionary<string, PackageGroup> { { "section", section } },
            };
            var empty = new PackageGroup { Name = "empty", Items = new Dictionary<string, PackageEntry>() };
            var root = new PackageGroup
            {
                Name = "root",
                Items = new Dictionary<string, PackageEntry> { { "a", File("a") } },
                ChildGroups = new Dictionary<string, PackageGroup> { { "pages", pages }, { "empty", empty } },
            };

            Assert.Equal(new[] { "a" }, root.GetItems().Select(e => e.Key.Path[0]).ToArray());
            Assert.Equal(new[] { "a", "b", "c", "d" }, root.GetItems(true).Select(e => e.Key.Path[0]).ToArray());

            Assert.True(root.ContainsGroup("section"));
            Assert.False(root.ContainsGroup("root"));
            Assert.True(empty.IsEmpty);
            Assert.False(pages.IsEmpty);
        }
    }
}
