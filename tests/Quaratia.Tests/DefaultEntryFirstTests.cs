using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's lists with a default entry (the styles with the default style, the toolbar groups with the
    // clipboard group): the entry goes in front of the list, as build A's mVap.dVDx and build C's
    // zgc.vTql do at the same callers.
    public class DefaultEntryFirstTests
    {
        [Fact]
        public void TheDefaultEntryComesFirst()
        {
            var styles = FHt.jHD.J2e5(new[] { "heading", "body" }, new[] { "default" });

            Assert.Equal(new[] { "default", "heading", "body" }, styles.ToArray());
        }
    }
}
