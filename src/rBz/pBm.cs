using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using BB0;
using Jr9;
using nxxY;
using Rxx1;

namespace rBz
{
    /// <summary>
    /// The renderable of a text object: two text objects render alike when their text and their
    /// settings match. Built without master overrides.
    /// </summary>
    public class pBm : pBt
    {
        /// <summary>Size first, as the base hashes the first value; then the text and box settings.</summary>
        private static readonly brh<PName> supportedProperties = new brh<PName>(new PName[]
        {
            PName.SIZE, PName.FONT_NAME, PName.FONT_SIZE, PName.FONT_WEIGHT, PName.FONT_STYLE,
            PName.FONT_STRETCH, PName.UNDERLINE, PName.STRIKETHROUGH, PName.FORE_GROUND_FILL,
            PName.HORIZONTAL_ALIGNMENT, PName.VERTICAL_ALIGNMENT, PName.LINE_SPACING, PName.BULLETED_LIST,
            PName.CHARACTER_SPACING, PName.TEXT_BASELINE, PName.LETTER_CASE, PName.FILL, PName.BORDER_FILL,
            PName.BORDER_WIDTH, PName.LINE_PATTERN, PName.BORDER_VISIBILITY, PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY, PName.PADDING_LEFT, PName.PADDING_TOP, PName.PADDING_RIGHT,
            PName.PADDING_BOTTOM, PName.OUTER_SHADOW, PName.INNER_SHADOW, PName.TEXT_SHADOW, PName.OPACITY
        });

        private readonly Y2a.I2u text;

        internal pBm(PlainTextObject textObject, StyleStack<cxx5> container)
            : base(textObject.M00E(), container, null)
        {
            text = textObject.AttributedString;
        }

        protected override IEnumerable<PName> HCYX()
        {
            return supportedProperties;
        }

        protected override bool Equals(pBt obj)
        {
            if (!(obj is pBm other) || text != other.text)
            {
                return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ 0x1800F;
        }
    }
}
