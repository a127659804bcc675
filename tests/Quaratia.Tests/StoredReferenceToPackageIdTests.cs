using System;
using Xunit;

namespace Quaratia.Tests
{
    // Open document (build C's stored references): a stored reference converts to a stored package id,
    // as build B's twin Vzv.Ezh.ConvertTo/AYzG does and C's first-commit reader MF2.NF9.PCFi asks for
    // with ConvertTo<Sxsb>; a package reference gives its own id and name.
    public class StoredReferenceToPackageIdTests
    {
        [Fact]
        public void APackageReferenceConvertsToItsIdAndName()
        {
            var id = Guid.NewGuid();

            var stored = new xxsx.axss(id, "page").ConvertTo<txsy.Sxsb>();

            Assert.Equal(id, stored.Value);
            Assert.Equal("page", stored.LmsV());
        }
    }
}
