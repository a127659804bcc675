using System.Linq;
using TextLists;
using Xunit;

namespace Quaratia.Tests
{
    // Bulleted text: each indent level takes 40 units, the bullet marker cycles through the three symbols from level 1, and a plain indent or level 0 has no marker.
    public class BulletListMarkersTests
    {
        [Fact]
        public void MarkersCycleFromTheFirstLevelAndEachLevelIndentsForty()
        {
            TextListStyle[] levels = Enumerable.Range(1, 4).Select(TextListStyle.CreateBullet).ToArray();
            Assert.Equal(new[] { 40f, 80f, 120f, 160f }, levels.Select(level => level.GetIndentWidth()));
            string[] symbols = TextListStyle.BulletMarkers;
            Assert.Equal(new[] { symbols[0], symbols[1], symbols[2], symbols[0] }, levels.Select(level => level.GetMarker()));

            TextListStyle none = TextListStyle.CreateBullet(0);
            Assert.Null(none.GetMarker());
            Assert.False(none.HasIndent());

            // The editor compares list styles by level and marker: an indent that is not a bullet differs from a bullet.
            Assert.Null(TextListStyle.Indented.GetMarker());
            Assert.NotEqual(TextListStyle.Indented, TextListStyle.CreateBullet(1));
            Assert.Equal(TextListStyle.CreateBullet(2), levels[1]);
        }
    }
}
