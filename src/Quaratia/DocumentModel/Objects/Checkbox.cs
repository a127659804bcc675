/*
 * A SelectionButton with a rectangular button shape, whose selection mark is painted by
 * HtN.Current.sUBx.
 */
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using System;
using Rect = global::gxqi.Qxqy;

namespace Quaratia.DocumentModel.Objects
{
    public class Checkbox : SelectionButton
    {
        public Checkbox(gzw.qzn document, Guid id) : base(document, id)
        {
        }

        public override string TypeName => Strings.PlainTextObject_Checkbox;

        protected override void PaintSelectionMark(Ix7j.jx7C graphics, Rect rect)
        {
            // On C's renderer (HtN, A's yUir); sUBx is ported there from the readable DrawCheckmark.
            norratra.HtN.Current.sUBx(graphics, rect, this.Disabled, base.r00O().BorderFill);
        }

        protected override Shape GetButtonShape()
        {
            return Shape.Rectangle;
        }
    }
}
