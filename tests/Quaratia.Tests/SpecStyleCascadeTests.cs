using System.Collections.Generic;
using System.Linq;
using Quaratia.Generators.FormattedDocument;
using Xunit;

namespace Quaratia.Tests
{
    // Generate specification (.docx): an image or a run of text is formatted by its own style over its paragraph's
    // over its section's; the closest setting wins and the result is a copy.
    public class SpecStyleCascadeTests
    {
        [Fact]
        public void CloserStylesOverrideOuterOnesAndTheResultIsACopy()
        {
            var section = new Section();
            section.Style.Set(StyleProperty.TextBold, true);
            section.Style.Set(StyleProperty.TextFontSize, 10);
            section.Style.Set(StyleProperty.ImageBorder, false);
            var paragraph = new Paragraph();
            paragraph.Style.Set(StyleProperty.TextFontSize, 12);
            section.Add(paragraph);
            var image = new Image();
            image.Style.Set(StyleProperty.ImageBorder, true);
            paragraph.Add(image);

            Style computed = image.GetComputedStyle();

            Assert.Equal(new Dictionary<StyleProperty, object>
            {
                { StyleProperty.TextBold, true },
                { StyleProperty.TextFontSize, 12 },
                { StyleProperty.ImageBorder, true },
            }, computed.Properties.ToDictionary(pair => pair.Key, pair => pair.Value));

            computed.Set(StyleProperty.TextItalic, true);
            Assert.Equal(1, image.Style.Count);
        }
    }
}
