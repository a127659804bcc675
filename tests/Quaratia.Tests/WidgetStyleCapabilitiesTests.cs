using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Xunit;
using NxAU = nxAg.NxAU;

namespace Quaratia.Tests
{
    // Widget properties and styles: a widget takes a style property only where its capabilities offer it. Without
    // alpha support a fill must be opaque or clear, and without gradient support a gradient fill is refused.
    public class WidgetStyleCapabilitiesTests
    {
        [Fact]
        public void AWidgetTakesOnlyTheStylePropertiesAndFillsItsCapabilitiesOffer()
        {
            Capabilities label = Capabilities.FontFamily | Capabilities.Fill | Capabilities.BorderFill | Capabilities.PaddingLeft;

            // The font name, weight and style go with the font family; the size has a flag of its own.
            Assert.True(label.SupportsProperty(PName.FONT_WEIGHT));
            Assert.True(label.SupportsProperty(PName.FONT_STYLE));
            Assert.False(label.SupportsProperty(PName.FONT_SIZE));
            Assert.True(label.SupportsProperty(PName.PADDING_LEFT));
            Assert.False(label.SupportsProperty(PName.PADDING_TOP));
            Assert.False(label.SupportsProperty(PName.ROTATION));
            Assert.True(label.SupportsProperty(PName.LOCATION));

            Assert.True(label.SupportsProperty(PName.FILL, new hxuX.Dxup(NxAU.zm78(255, 200, 0, 0))));
            Assert.True(label.SupportsProperty(PName.FILL, new hxuX.Dxup(NxAU.zm78(0, 200, 0, 0))));
            Assert.False(label.SupportsProperty(PName.FILL, new hxuX.Dxup(NxAU.zm78(128, 200, 0, 0))));
            Assert.True((label | Capabilities.FillWithAlpha).SupportsProperty(PName.FILL, new hxuX.Dxup(NxAU.zm78(128, 200, 0, 0))));
            var gradient = new Gx7D.LinearGradient();
            Capabilities anyAlpha = label | Capabilities.BorderFillWithAlpha;
            Assert.False(anyAlpha.SupportsProperty(PName.BORDER_FILL, gradient));
            Assert.True((anyAlpha | Capabilities.BorderFillWithGradient).SupportsProperty(PName.BORDER_FILL, gradient));
            // Text colour has no gradient flag: a gradient is never taken there.
            Assert.False((label | Capabilities.FontFill).SupportsProperty(PName.FORE_GROUND_FILL, gradient));
            Assert.False(Capabilities.FontFamily.SupportsProperty(PName.FILL, new hxuX.Dxup(NxAU.zm78(255, 200, 0, 0))));
        }
    }
}
