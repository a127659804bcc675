using Quaratia.Platform;
using Quaratia.Platform.Controls;
using System;
using Rect = global::Geometry.Rect;

namespace Quaratia.DocumentModel.Objects
{
    public class Checkbox : SelectionButton
    {
        public Checkbox(ObjectPersistResolveContext context, Guid id) : base(context, id)
        {
        }

        public override string TypeName => Strings.PlainTextObject_Checkbox;

        /// <summary>
        /// Draws the check box frame, passing the disabled state and the style's border fill.
        /// </summary>
        protected override void bL62(DGraphics graphics, Rect rect)
        {
            gUig.yUir.Current.sUBx(graphics, rect, this.Disabled, base.r00O().BorderFill);
        }

        /// <summary>
        /// The check box frame is always a rectangle.
        /// </summary>
        protected override Shape tL6p()
        {
            return Shape.Rectangle;
        }
    }
}
