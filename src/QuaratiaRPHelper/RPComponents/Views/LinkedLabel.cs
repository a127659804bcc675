/*
 * Draws a link-style label. When the label is enabled and hovered, its bounds are filled with the
 * validation info color, and the text is drawn left-aligned and vertically centered over that
 * fill. When showArrow is set, a small triangle rotated 180 degrees is also drawn in the text
 * color inside a 7-wide strip.
 */
namespace QuaratiaRPHelper.RPComponents.Views
{
    public class LinkedLabel : sWC.MWO
    {
        private bool showArrow;

        public LinkedLabel(string label, bool showArrow = false)
            : base(label, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel)
        {
            Lraj.eraw.uYtZJ6();
            Link = true;
            fYdw(Quaratia.Platform.ControlSize.Small);
            this.showArrow = showArrow;
        }

        public override void OnPaint(N7s.v7P arg)
        {
            lrbk.FrbA graphics = arg.OqSN();
            TextFormatting.TextFormat stringFormat = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            stringFormat.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            string text = Text;
            orKY.DrKi font = Font;
            Quaratia.Platform.ButtonRenderState buttonState = dYdu();
            XrKJ.WrKo textColor = hOX.TOf.Uqam().DefaultTextColor;
            PrKP.xrK4 color = l50.i5Q.rq3G(buttonState, textColor, textColor, hOX.TOf.Uqam().DisabledTextColor);
            if (!l50.i5Q.Disabled(buttonState) && l50.i5Q.MouseOver(buttonState))
            {
                // The highlight is painted before the text so the text stays on top of it.
                graphics.FFQD(hOX.TOf.Uqam().ValidationInfoColor.mnQn(), CYQ8());
            }
            graphics.FFQe(text, font, color, CYQ8(), stringFormat);
            if (!showArrow)
            {
                return;
            }
            // The arrow strip is 7 units wide and starts 8 units in from the point dc7A() returns,
            // so 1 unit separates it from that point.
            int arrowWidth = 7;
            DrxM.prxs bounds = CYQ8();
            irxv.srxh location = bounds.dc7A() - new irxv.srxh(arrowWidth + 1, 0d);
            DrxM.prxs arrowArea = new DrxM.prxs(location, new xrnm.wrnp(arrowWidth, bounds.Height));
            ShapeGeometry.ShapePath geometry = new ShapeGeometry.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
            // The triangle box keeps the strip width but is only 4 tall, spanning from 12 to 8
            // units above the strip's bottom edge, whatever the label height.
            DrxM.prxs arrowRect = new DrxM.prxs(new irxv.srxh(arrowArea.Left, arrowArea.Bottom - 12d), new xrnm.wrnp(arrowArea.Width, 4d));
            geometry.Triangle((zrxP.Erx4)arrowRect, 180d, Quaratia.Platform.Drawing.TurnDirection.None);
            graphics.kFQ9(color, geometry);
        }
    }
}
