using Quaratia.Constants;
using Xunit;

namespace Quaratia.Tests
{
    // Repeater previews: the screenshot's repeater preview looks up the item events by number (291, then 289),
    // and those numbers are repeater events.
    public class RepeaterPreviewEventTests
    {
        [Fact]
        public void TheEventNumbersThePreviewAsksForAreRepeaterEvents()
        {
            Assert.True(((IxEventType)291).Repeater());
            Assert.True(((IxEventType)289).Repeater());
        }
    }
}
