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
        /// <summary>Size first, as the base hashes the first value; then the box settings (A's TextSignature).</summary>
        private static readonly brh<PName> supportedProperties = new brh<PName>(new PName[]
        {
            PName.SIZE, PName.FILL, PName.BORDER_FILL, PName.BORDER_WIDTH, PName.BORDER_VISIBILITY,
            PName.LINE_PATTERN, PName.CORNER_RADIUS, PName.CORNER_VISIBILITY, PName.OUTER_SHADOW, PName.INNER_SHADOW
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
            if (!(obj is pBm other) || !Equals(text, other.text))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ text.GetHashCode() * 3079;
        }
    }
}
