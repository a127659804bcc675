/*
 * Paints the control's rounded frame after the base paint. It fills and then strokes a 2-unit
 * border box that covers the control's full size, taking both colours from the current theme based
 * on whether the control is enabled and focused.
 */
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Visual.Drawing;
using PointD = global::Quaratia.Geometry.Vector2D;
using Theme = global::Quaratia.RP.Core.Theme;

namespace MelsaVan
{
    public class Borders : global::Quaratia.Platform.WindowlessControls.Control
    {
        public override void OnPaint(DrawingContext context)
        {
            base.OnPaint(context);

            var graphics = context.CreateGraphics();
            var border = new global::Quaratia.Platform.Drawing.Border(null, BoxModel.BorderBox);
            border.Thickness = new Thickness(2d);
            border.Geometry = new global::Quaratia.Platform.Drawing.RoundRect(new PointD(0, 0), Size);

            // Enabled controls leave the inside clear, while disabled ones get a solid medium
            // fill.
            var fillColor = (Enabled) ? ArgbLinearColor.Transparent : Theme.Current.MediumUiColor;
            var fillBrush = new SolidBrush(fillColor);

            // An enabled, focused control gets the accent colour and an enabled, unfocused one the
            // soft contrast colour; a disabled one always gets the secondary background colour,
            // whatever its focus.
            var color = (Enabled) ? ((Focused) ? Theme.Current.PrimaryUiAccentColor : Theme.Current.SoftContrastUiColor) : Theme.Current.SecondaryBackgroundColor;
            var pen = new Pen(color, 2d);

            // The background is drawn first so the 2-unit stroke is painted over the fill's edge.
            graphics.DrawBackground(fillBrush, border);
            graphics.DrawBorder(pen, border);
        }
    }
}
