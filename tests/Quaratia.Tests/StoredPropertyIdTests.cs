using Quaratia.Constants;
using Xunit;

namespace Quaratia.Tests
{
    // Stored style property ids (nI9b.oI9j.Name reads the id a file keeps for a property): the ids are the PName
    // numbers that build A's capability check (StyleSupport/CapabilityExtensions.cs) reads, opacity at 70, the
    // border visibility at 80, the image filter at 90 and visibility at 110.
    public class StoredPropertyIdTests
    {
        [Fact]
        public void AStoredIdNamesThePropertyTheCapabilityCheckReads()
        {
            Assert.Equal(PName.OPACITY, nI9b.oI9j.Name(70));
            Assert.Equal(PName.BORDER_VISIBILITY, nI9b.oI9j.Name(80 | (1 << 30)));
            Assert.Equal(PName.IMAGE_FILTER, nI9b.oI9j.Name(90));
            Assert.Equal(PName.VISIBLE, nI9b.oI9j.Name(110));
        }
    }
}
