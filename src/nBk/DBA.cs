/*
 * Paints a vertical ruler: background, shading outside the editor's page band, a right-edge
 * border, numbered scales with major and minor ticks, and the lines and labels of guides in view.
 * Content coordinates become control pixels by multiplying by SOyn() and subtracting the scroll
 * offset oOyj().Y. OnPaint stores the visible page band in fOyu before DrawScales runs, so
 * GetTickColor can give ticks inside that band a different color. Text is drawn rotated by -90
 * degrees after a translate, inside a saved and restored graphics state.
 */
namespace nBk
{
    
    public class DBA : TBK.xBN
    {
        protected override System.Collections.Generic.IEnumerable<kQu.YQ6.u8Q> YF8d()
        {
            return this.XOyO().rO2a();
        }
        
        public override void OnPaint(N7s.v7P args)
        {
            // Reset on every paint so a band from an earlier paint never colors ticks when the
            // editor has no content.
            this.fOyu = DrxM.prxs.Pc7C;
            lrbk.FrbA graphics = args.OqSN();
            Brbv.Jrbh state = graphics.Save();
            graphics.gFQB(new DrxM.prxs(0d, 0d, Width, Height), Quaratia.Platform.Drawing.CombineMode.Union);
            graphics.FFQD(new FrKM.ErKs(hOX.TOf.Uqam().IconFillColor), this.CYQ8());
            // Page shading happens only when the editor reports a non-null dG8D() or rG8v().
            if (Editor != null && (Editor.dG8D() != null || Editor.rG8v() != null))
            {
                DrxM.prxs pageBounds = Editor.jOjj;
                double scrollOffset = this.oOyj().Y;
                this.ShadeRange(graphics, 0d, pageBounds.Top - scrollOffset);
                this.ShadeRange(graphics, pageBounds.Bottom - scrollOffset, this.CYQ8().Height);
                // The page band in control coordinates, e.g. page top 50 with scroll 20 gives a
                // band starting at 30.
                this.fOyu = new DrxM.prxs(0d, pageBounds.Top - scrollOffset, this.CYQ8().Width, pageBounds.Height);
                this.lO5D(graphics);
            }
            else
            {
                // Shades from 0 down to -scrollY, which covers some area only when the scroll
                // offset is negative.
                this.ShadeRange(graphics, 0d, -this.oOyj().Y);
            }
            graphics.dF52(this.bO5p(), Right - 1d, 0d, Right - 1d, Height);
            this.DrawScales(graphics);
            // Visible range in content units, used to select the guides to draw.
            double y = this.oOyj().Y / this.SOyn();
            double y2 = (this.oOyj().Y + Height) / this.SOyn();
            double lastLabelValue = double.NaN;

            foreach (kQu.YQ6.u8Q guide in FHt.jHD.c2ed<kQu.YQ6.u8Q>(this.pO5w(y, y2)))
            {
                // A label is drawn only if its pixel gap from the last drawn label is at least 6
                // per character of that label, e.g. last 120 (3 chars) and guide 100 at scale 1
                // gives 20 >= 18, so it is labeled.
                if (guide.qOpQ() && (double.IsNaN(lastLabelValue) || (lastLabelValue - guide.Value) * this.SOyn() >= 6d * lastLabelValue.ToString().Length))
                {
                    this.yF8N(graphics, guide);
                    lastLabelValue = guide.Value;
                }
                this.DrawGuideLine(graphics, guide);
            }
            // The extra guide from eOyq() is drawn last when visible and not vertical.
            if (this.eOyq().Visible && !l50.i5Q.Vertical(this.eOyq().Orientation))
            {
                this.yF8N(graphics, this.eOyq());
                this.DrawGuideLine(graphics, this.eOyq());
            }
            graphics.MF5f(state);
            base.OnPaint(args);
        }
        
        private void ShadeRange(lrbk.FrbA graphics, double start, double end)
        {
            if (end > start)
            {
                graphics.FFQD(hOX.TOf.Uqam().ScrollbarThumbColor.mnQn(), new DrxM.prxs(0d, start, this.CYQ8().Width, end - start));
            }
        }
        
        private void DrawScales(lrbk.FrbA graphics)
        {
            foreach (TBK.xBN.r8j scale in this.FOyE())
            {
                // Step is doubled or halved into 100..200 pixels, e.g. 30 becomes 60 then 120, and
                // 250 becomes 125.
                double step = scale.vOCQ() * this.SOyn();
                while (step < 100)
                {
                    step *= 2;
                }
                while (step > 200)
                {
                    step /= 2;
                }
                // scale.Height is a fraction of the width, so major lines start that far in from
                // the right edge.
                double left = base.Width - scale.Height * base.Width;
                double start = this.oOyj().Y + Editor.pGtr().Y * this.SOyn();
                double bound = start + Height;
                double previous = double.MinValue;
                foreach (double position in TBK.xBN.iO5a(start, bound, step))
                {
                    double offset = position - start;
                    if (previous != double.MinValue)
                    {
                        // Nine minor ticks at tenths between major lines, rounded to whole pixels;
                        // the fifth starts at x 10 rather than 14, so the midpoint tick is longer.
                        for (int i = 1; i < 10; i++)
                        {
                            double tick = global::MathUtilities.MathExtensions.Round(previous + (i * ((offset - previous) / 10)), 0, System.MidpointRounding.AwayFromZero);
                            XrKJ.WrKo tickColor = this.GetTickColor(tick);
                            graphics.dF52(tickColor.cnQc(1), ((i == 5) ? 10 : 14), tick, base.Width, tick);
                        }
                    }
                    XrKJ.WrKo lineColor = this.GetTickColor(offset);
                    graphics.dF52(lineColor.cnQc(1), left, offset, base.Width, offset);
                    if (!string.IsNullOrEmpty(scale.qOCo()))
                    {
                        double value = position / this.SOyn();
                        string text = value.ToString(scale.qOCo());
                        xrnm.wrnp textSize = graphics.YFQT(text, TBK.xBN.cOy1, 65000, true);
                        Brbv.Jrbh state = graphics.Save();
                        // After translating and rotating, the text runs upward and fills the span
                        // from offset to offset plus text width plus 4, just below the major line.
                        graphics.jFQu(0d, offset + textSize.Width + 4);
                        graphics.vFQc(-90d);
                        graphics.FFQe(text, TBK.xBN.cOy1, lineColor.mnQn(), new DrxM.prxs(0d, 1d, textSize.Width + 4, textSize.Height));
                        graphics.MF5f(state);
                    }
                    previous = offset;
                }
            }
        }
        
        private XrKJ.WrKo GetTickColor(double position)
        {
            // Ticks take IconStrokeColor unless VO5X() holds and fOyu is not jc7M(); inside the
            // band [Top, Bottom) they use ToolboxBackgroundColor.
            if (!this.VO5X() || this.fOyu.jc7M())
            {
                return hOX.TOf.Uqam().IconStrokeColor;
            }
            if (position < this.fOyu.Top)
            {
                return hOX.TOf.Uqam().IconStrokeColor;
            }
            if (position >= this.fOyu.Bottom)
            {
                return hOX.TOf.Uqam().IconStrokeColor;
            }
            return hOX.TOf.Uqam().ToolboxBackgroundColor;
        }
        
        public override void NF8m(irxv.srxh position)
        {
            this.WYUT(false, false);
            base.NF8m(position);
        }
        
        private void DrawGuideLine(lrbk.FrbA graphics, kQu.YQ6.u8Q guide)
        {
            Rendering.Stroke pen = new Rendering.Stroke(guide.Color, 1);
            irxv.srxh scroll = this.oOyj();
            // Same mapping as the label in yF8N, which draws one pixel lower.
            double lineY = guide.fOSb().pcG6().Location.Y * this.SOyn() - scroll.Y;
            graphics.dF52(pen, 0d, lineY, base.Width, lineY);
        }
        
        protected override void yF8N(lrbk.FrbA graphics, kQu.YQ6.u8Q guide)
        {
            Brbv.Jrbh state = graphics.Save();
            irxv.srxh scroll = this.oOyj();
            graphics.jFQu(0d, guide.fOSb().pcG6().Y * this.SOyn() - scroll.Y + 1);
            graphics.vFQc(-90);
            base.yF8N(graphics, guide);
            graphics.MF5f(state);
        }
        
        protected override b5T.p5v DFdI()
        {
            // No new guide is created when Editor.QG8r() holds; otherwise one vertical guide is
            // created at position 0.
            if (Editor.QG8r())
            {
                return null;
            }
            b5T.p5v qOnd = new b5T.p5v(false);
            qOnd.hquN(new RulerGuides.RulerGuide(Editor.Diagram.TngZ(), Quaratia.Platform.Orientation.Vertical, 0, FjO.fj7.hYBS(Editor.Client.bF35().Cn2r()), FjO.fj7.dYBF(Editor.Client.bF35().CurrentAdaptiveView), false));
            return qOnd;
        }

        public DBA()
        {
            Lraj.eraw.uYtZJ6();
        }
    }
}
