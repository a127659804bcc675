namespace yQb
{
    /// <summary>
    /// Small picture of a document page that shows how the specification settings lay a screenshot
    /// out: with the custom column width (I0EX) the page is split into two columns at the stored
    /// fraction (y0EL), the screenshot on the left and its notes on the right; otherwise the
    /// screenshot fits the page width and the notes follow below it. c5j takes new settings and
    /// redraws.
    /// </summary>
    public class nQR : GnV.JnP
    {
        private Qo7.boQ settings;

        public nQR()
        {
            VxDz.txDm.oWct5B();
        }

        public void c5j(Qo7.boQ value)
        {
            settings = value;
            Invalidate();
        }

        public override void OnPaint(rvy.pvb args)
        {
            base.OnPaint(args);
            global::Strokes.StrokePen framePen = new global::Strokes.StrokePen(nxAg.NxAU.Um7F(0xA0, 0xA0, 0xA0), 1d);
            global::Strokes.StrokePen textPen = new global::Strokes.StrokePen(nxAg.NxAU.Um7F(0xC8, 0xC8, 0xC8), 1d);
            Ix7j.jx7C graphics = args.uvkq();

            // The page keeps a 4-unit margin inside the control; nothing is drawn when it has no room.
            double left = 4d;
            double top = 4d;
            double width = Width - 8d;
            double height = Height - 8d;
            if (width <= 0d || height <= 0d)
            {
                return;
            }
            graphics.JCyH(framePen, left, top, width, height);
            if (settings == null)
            {
                return;
            }

            double inner = 6d;
            double x = left + inner;
            double y = top + inner;
            double w = width - 2d * inner;
            double h = height - 2d * inner;
            if (w <= 0d || h <= 0d)
            {
                return;
            }

            if (settings.I0EX())
            {
                // The stored fraction is the screenshot column's share of the page width, kept
                // between 0 and 1.
                double ratio = System.Math.Max(0d, System.Math.Min(1d, settings.y0EL()));
                double split = w * ratio;
                graphics.JCyH(framePen, x, y, split, h);
                graphics.oCyy(framePen, x + split, y, x + split, y + h);
                DrawTextLines(graphics, textPen, x + split + inner, y, w - split - inner, h);
            }
            else
            {
                double imageHeight = h / 2d;
                graphics.JCyH(framePen, x, y, w, imageHeight);
                DrawTextLines(graphics, textPen, x, y + imageHeight + inner, w, h - imageHeight - inner);
            }
        }

        /// <summary>Grey lines standing for the notes, one every 6 units down the area.</summary>
        private static void DrawTextLines(Ix7j.jx7C graphics, global::Strokes.StrokePen pen, double x, double y, double width, double height)
        {
            if (width <= 0d)
            {
                return;
            }
            for (double lineY = y + 3d; lineY <= y + height; lineY += 6d)
            {
                graphics.oCyy(pen, x, lineY, x + width, lineY);
            }
        }
    }
}
