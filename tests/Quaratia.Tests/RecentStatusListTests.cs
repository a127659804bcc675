using System.Linq;
using Common.Collections;
using Xunit;

namespace Quaratia.Tests
{
    // Recent status list (the logger's recent statuses): newest first, each item once, oldest dropped when full.
    public class RecentStatusListTests
    {
        [Fact]
        public void ARepeatMovesToTheFrontAndTheOldestFallsOff()
        {
            var recent = new RecentList<string>(3, new[] { "a", "b", "c" });
            Assert.Equal(new[] { "c", "b", "a" }, recent.ToArray());

            Assert.False(recent.Add("b"));
            Assert.Equal(new[] { "b", "c", "a" }, recent.ToArray());

            Assert.True(recent.Add("d"));
            Assert.Equal(new[] { "d", "b", "c" }, recent.ToArray());
        }
    }
}
