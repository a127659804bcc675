using iFk;
using LF3;
using Xunit;

namespace Quaratia.Tests
{
    // Pages and sitemap: pages are nodes of the sitemap tree; a page moved later under its own parent
    // lands before the page that was at the target place, and a page moved into another page takes its
    // child pages along.
    public class SitemapPageMoveTests
    {
        [Fact]
        public void MovedPagesLandBeforeTheTargetAndTakeTheirChildPagesAlong()
        {
            var sitemap = new TreeMap(null);
            var home = sitemap.CreateChild();
            var about = sitemap.CreateChild();
            var news = sitemap.CreateChild();
            var contact = sitemap.CreateChild();
            var team = about.CreateChild();

            home.MoveTo(sitemap, 3);
            Assert.Equal(new TreeMapNode[] { about, news, home, contact }, sitemap.Children);

            about.MoveTo(news, 0);
            Assert.Equal(new TreeMapNode[] { news, home, contact }, sitemap.Children);
            Assert.Same(news, about.ParentNode);
            Assert.Equal(3, team.Depth());
            Assert.Equal(new TreeMapNode[] { sitemap, news, about, team, home, contact }, sitemap.GetAllNodesInSubTree());
        }
    }
}
