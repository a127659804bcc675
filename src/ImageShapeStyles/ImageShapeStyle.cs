/*
 * Image-box style whose only additions to pBt are a fixed set of reported property names and an
 * Equals that rejects any other subclass.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using BB0;
using Jr9;
using nxxY;
using Rxx1;

namespace ImageShapeStyles
{
    public class ImageShapeStyle : pBt
    {
        /// <summary>
        /// Eleven names, one shared set returned by HCYX for every instance.
        /// </summary>
        private static readonly brh<PName> supportedProperties = new brh<PName>(new PName[]
        {
            PName.SIZE,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,
            PName.CORNER_VISIBILITY,
            PName.BORDER_VISIBILITY,
            PName.CORNER_RADIUS,
            PName.OUTER_SHADOW,
            PName.INNER_SHADOW,
            PName.IMAGE_FILTER,
            PName.IMAGE
        });

        internal ImageShapeStyle(ImageBox imageBox, StyleStack<cxx5> container, MasterOverrides masterOverrides)
            : base(imageBox.M00E(), container, masterOverrides)
        {
        }

        protected override IEnumerable<PName> HCYX()
        {
            return supportedProperties;
        }

        protected override bool Equals(pBt obj)
        {
            // Rejects other pBt subclasses even when their base data matches.
            if (!(obj is ImageShapeStyle))
            {
                return false;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash mixes in a constant but stays derived from the base hash, so objects that
            // Equals treats as equal (it defers to base) still hash alike.
            return base.GetHashCode() ^ 0x1800D;
        }
    }
}
