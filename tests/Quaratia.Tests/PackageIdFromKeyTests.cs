using System;
using PackageEntries;
using PackageKeys;
using Xunit;

namespace Quaratia.Tests
{
    // Package store: a stored file's key names the package (and sub-package) it belongs to.
    public class PackageIdFromKeyTests
    {
        // The sub-package marker is one of the program's hidden strings; the test only passes it through.
        private static readonly string SubPackageMarker = wxDc.FxDB.bJku(215234);

        [Fact]
        public void SubPackageKeysGiveBothIdsOtherKeysTheSegmentBeforeTheLast()
        {
            var package = Guid.NewGuid();
            var sub = Guid.NewGuid();

            var inSub = new PackageEntry { Key = new[] { "packages", package.ToString(), sub.ToString(), SubPackageMarker } };
            Assert.True(inSub.IsSubPackage);
            Assert.Equal(package, inSub.PackageId);
            Assert.Equal(sub, inSub.SubPackageId);

            var plain = new PackageEntry { Key = PackageKey.Parse("packages/" + package + "/page.xml") };
            Assert.False(plain.IsSubPackage);
            Assert.Equal(package, plain.PackageId);
            Assert.Equal(Guid.Empty, plain.SubPackageId);

            var noIds = new PackageEntry { Key = new[] { "pages", "not-an-id", SubPackageMarker } };
            Assert.False(noIds.IsSubPackage);
            Assert.Equal(Guid.Empty, noIds.PackageId);
            Assert.Equal(Guid.Empty, new PackageEntry { Key = new[] { "page.xml" } }.PackageId);
        }
    }
}
