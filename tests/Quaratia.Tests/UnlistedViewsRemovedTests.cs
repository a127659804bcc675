using System.Linq;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's merge of named views (hrNL.ErNt, build C's wxHE.VxHh): with "remove missing" the views
    // whose names are not listed are the ones removed, picked by jHD.Q2EP as build C's zgc.XTuU
    // picks them at the same caller.
    public class UnlistedViewsRemovedTests
    {
        [Fact]
        public void TheViewsWhoseNamesAreNotListedArePicked()
        {
            var views = new[] { "Phone", "Tablet", "Desktop" };

            var picked = FHt.jHD.Q2EP(views, new[] { "tablet", "desktop" }, new kHp.VHP<string, string>(view => view.ToLowerInvariant()));

            Assert.Equal(new[] { "Phone" }, picked.ToArray());
        }
    }
}
