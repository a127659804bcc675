/*
 * Draws an outline entry whose nesting depth is the number of dots in its text. Each level adds a
 * 3-unit indent marked by a vertical bar, and the label resizes itself whenever Text is set. When
 * Active is on, the body is filled with the annotation border color and base.OnPaint is skipped.
 */
namespace QuaratiaRPHelper.RPComponents.Views
{
    public class OutlineLabel : nCs.HCP
    {
        private double depth;
        private bool active;

        public override bool NFNU()
        {
            return false;
        }

        public OutlineLabel()
        {
            Lraj.eraw.uYtZJ6();
            Xq8y(Quaratia.Platform.ControlSize.Micro);
            gq8I(Quaratia.Platform.ControlContext.Footnote);
            double padding = 4d;
            TFSD(padding);
            // The 4 here matches what the Text setter computes for depth zero.
            zq8d(padding);
        }

        public override bool IFjh()
        {
            return false;
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Depth is the dot count: "1.2.3" splits into 3 parts, giving depth 2. A null
                // value throws here, before base.Text changes.
                depth = value.Split(new[] { '.' }, System.StringSplitOptions.None).Length - 1;
                base.Text = value;
                xrnm.wrnp size = Qw3.kwG.cYUn(Text, Font, 10000d, true);
                if (size.Width < 10d)
                {
                    // Text narrower than 10 is centered by adding half the shortfall, rounded up;
                    // e.g. width 6 at depth 2 gives 4 + 6 + 2 = 12.
                    zq8d(4d + depth * 3d + System.Math.Ceiling((10d - size.Width) * 0.5));
                    size.Width = 10d;
                }
                else
                {
                    zq8d(4d + depth * 3d);
                }
                xrnm.wrnp padded = size + new xrnm.wrnp(8d, 0d);
                // Continuing that example, the clamped width 10 plus 8 plus 6 gives 24, and the
                // height is always 20.
                xrnm.wrnp bounds = new xrnm.wrnp(padded.Width + depth * 3d, 20d);
                Size = bounds;
                LYL7(bounds);
            }
        }

        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
                WYUT(false, false);
            }
        }

        public override void OnPaint(N7s.v7P arg)
        {
            lrbk.FrbA graphics = arg.OqSN();
            for (int level = 0; level < depth; level++)
            {
                // One 2-wide bar is drawn per level at x = 1, 4, 7 and so on, to the left of the
                // body box.
                graphics.FFQD(hOX.TOf.Uqam().AnnotationBorderColor.mnQn(), new DrxM.prxs(level * 3 + 1, 0d, 2d, CYQ8().Height - 2d));
            }
            irxv.srxh offset;
            if (!(depth > 0d))
            {
                offset = irxv.srxh.BcjK;
            }
            else
            {
                offset = new irxv.srxh(depth * 3d + 1d, 0d);
            }
            DrxM.prxs bounds = CYQ8() + offset + new DrxM.prxs(0d, 0d, -depth * 3d, -2d);
            PrKP.xrK4 fill;
            if (Active)
            {
                fill = hOX.TOf.Uqam().AnnotationBorderColor.mnQn();
            }
            else
            {
                fill = hOX.TOf.Uqam().Mq6P().mnQn();
            }
            graphics.FFQD(fill, bounds);
            graphics.rF5z(XrKJ.WrKo.NnTn().cnQc(1d), bounds);
            if (Active)
            {
                // Active labels show only the filled box, with no base text drawing.
                return;
            }
            base.OnPaint(arg);
        }

        protected override void HF72(System.EventArgs arg)
        {
            base.HF72(arg);
            SqCr(Text);
        }
    }
}
