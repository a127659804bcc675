/*
 * Holds a box shape's style for comparison: HCYX reports a fixed property list with no image
 * entries, and equality and hashing add the box's name and auto flag to the pBt base checks.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using BB0;
using Jr9;

namespace BoxShapeStyles
{
    public class BoxShapeStyle : pBt
    {
        private readonly string shapeName;

        private readonly bool isAuto;

        /// <summary>
        /// Shared by every instance and built once from ten PName values.
        /// </summary>
        private static readonly brh<PName> supportedProperties = new brh<PName>(new PName[]
        {
            PName.SIZE,
            PName.FILL,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.BORDER_VISIBILITY,
            PName.LINE_PATTERN,
            PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY,
            PName.OUTER_SHADOW,
            PName.INNER_SHADOW
        });

        protected override IEnumerable<PName> HCYX()
        {
            return supportedProperties;
        }

        protected override bool Equals(pBt obj)
        {
            if (!(obj is BoxShapeStyle other))
            {
                return false;
            }
            if (shapeName != other.shapeName)
            {
                return false;
            }
            if (isAuto != other.isAuto)
            {
                return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // isAuto is left out of the hash, which Equals allows, since equal objects still share
            // shapeName.
            return base.GetHashCode() ^ (shapeName.GetHashCode() * 0xC07);
        }
    }
}
