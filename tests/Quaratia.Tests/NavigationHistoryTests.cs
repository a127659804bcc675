using System.Linq;
using History;
using Xunit;

namespace Quaratia.Tests
{
    // Navigation history (bounded stack): a full history drops its oldest entry; Peek and Pop take the newest.
    public class NavigationHistoryTests
    {
        [Fact]
        public void AFullHistoryDropsTheOldestAndPopsTheNewest()
        {
            var history = new BoundedStack<string>(3);
            foreach (var step in new[] { "a", "b", "c", "d" })
            {
                history.Push(step);
            }
            Assert.Equal(new[] { "d", "c", "b" }, history.ToArray());

            history.Pop();
            Assert.Equal("c", history.Peek());
            Assert.Equal(2, history.Count);
        }
    }
}
