using nxAg;
using Xunit;

namespace Quaratia.Tests
{
    // Text on a coloured background: the theme takes the light text colour when the background's luma (0.299 R + 0.587 G + 0.114 B) is below half.
    public class ContrastingTextBackgroundTests
    {
        [Fact]
        public void LumaWeightsDecideSoOrangeIsLightButTheSameChannelsAsAzureAreDark()
        {
            Assert.False(NxAU.Um7F(255, 100, 0).cmVp());
            Assert.True(NxAU.Um7F(0, 100, 255).cmVp());
            Assert.False(NxAU.Um7F(0, 255, 0).cmVp());

            Assert.True(NxAU.Im7V(100).cmVp());
            Assert.False(NxAU.Im7V(128).cmVp());
        }
    }
}
