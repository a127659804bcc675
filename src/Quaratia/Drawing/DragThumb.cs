/*
 * Paints a small square slider thumb on top of whatever the base thumb paints: a filled, bordered
 * rectangle outlined by a 2-unit stroke. The fill and outline colours follow the thumb's enabled
 * and active state.
 */
using Quaratia.Core;
using Quaratia.Core.Drawing;
using Quaratia.Core.Drawing.Path;
using Quaratia.Core.Diagnostics;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Drawing
{
    public class DragThumb : HorizontalSliderThumb
    {
        public DragThumb()
        {
            Width = 10;
            Height = 10;
        }

        public override void OnPaint(GraphicsContext graphics)
        {
            base.OnPaint(graphics);

            var canvas = graphics.GetCanvas();
            var shape = new RectangleGeometry(default(Thickness?), BoxModel.BorderBox);
            shape.SetBorderThickness(new Thickness(2d));
            // The shape starts at the thumb's own origin and spans its current size, so the
            // default 10 by 10 size gives an outline from 0 to 10 on each axis.
            shape.SetBounds(new Rect2D(new Point2D(0d, 0d), Size));

            UiColor fillColor = Enabled ? UiColor.White() : Theme.Current.MediumUiColor;
            var fill = new SolidFill(fillColor);

            UiColor strokeColor;
            if (Enabled)
                strokeColor = IsActive() ? Theme.Current.PrimaryUiAccentColor : Theme.Current.SoftContrastUiColor;
            else
                strokeColor = Theme.Current.SecondaryBackgroundColor;
            var stroke = new StrokePen(strokeColor, 2d);

            // The fill is drawn first so that the stroke lands over the fill's edge rather than
            // under it.
            canvas.FillGeometry(fill, shape);
            canvas.DrawGeometry(stroke, shape);
        }
    }
}
