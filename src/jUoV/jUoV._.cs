/*
 * A progress bar control that clips painting to a rounded rectangle, fills its bounds, then fills
 * a bar rectangle, and in determinate mode draws a centred percentage from Value. In indeterminate
 * mode a timer advances animationOffset on each tick, sliding a block one tenth of the bounds wide
 * across the control. The timer runs only while indeterminate and, through HLlh, while visible.
 */
using f1JK;
using FontServices;
using Quaratia.Platform.Drawing;
using gUig;
using static Quaratia.Extensions;
using XOFN;
using zUR5;
using dAPE = global::Quaratia.Geometry.Vector2D;
using AAfl;
using xAkU;
using pA5n = global::Geometry.Rect;

namespace jUoV
{
    public class gUoc : YOFg
    {
        private readonly xURP timer;

        private double animationOffset;

        private double progress;

        private bool indeterminate;

        private void OnTimerTick(object sender, System.EventArgs e)
        {
            // Steps through 0 to 99 and wraps, e.g. 99 becomes 0 on the next tick.
            animationOffset = (animationOffset + 1.0) % 100.0;
            COF6(false, false);
        }

        public double Value
        {
            get
            {
                return progress;
            }

            set
            {
                progress = value;
                COF6(false, false);
            }
        }

        public bool UUoO()
        {
            return indeterminate;
        }

        public void zUoA(bool value)
        {
            indeterminate = value;
            // Only the mode flag drives the timer here; visibility is checked in HLlh.
            if (value)
            {
                timer.Start();
                return;
            }

            timer.Stop();
        }

        protected override void HLlh(System.EventArgs e)
        {
            base.HLlh(e);
            // On becoming visible the timer restarts only in indeterminate mode, so a determinate
            // bar never animates.
            if (Visible)
            {
                if (UUoO())
                {
                    timer.Start();
                }

                return;
            }

            timer.Stop();
        }

        public void Stop()
        {
            timer.Stop();
        }

        public override void OnPaint(i1Ju e)
        {
            PAk1 graphics = e.a1Jl();
            BAW8.BoundingBox? corner = null;
            ShapePath clip = new ShapePath(corner, Quaratia.Platform.BoxModel.BorderBox);
            clip.AddRoundedRectangle(wO9U(), yUir.Current.iU3E() / 2.0, Quaratia.Platform.Position.All);
            graphics.YFNV(clip, CombineMode.Intersect);
            pA5n bar = GetBarBounds();
            graphics.aFg7(yUir.zUBD().IUNw().pABp(), wO9U());
            graphics.aFg7(yUir.zUBD().bUNd().pABp(), bar);
            // The indeterminate block carries no percentage text.
            if (UUoO())
            {
                return;
            }

            FontSpec font = yUir.Current.TUYB();
            // Value is read as a fraction; 0.456 shows as 46, and Math.Round sends midpoints to
            // the even number.
            string text = string.Format(AIVB.sIVi.UIVh("#StateManager.Control.ProgressBar.ProgressFormat"), System.Math.Round(Value * 100.0));
            global::Geometry.Size2D size = YOFg.bOFb(text, font, 10000.0, true);
            // Centres the text, e.g. a 40-wide label in 200-wide bounds starts at x 80, nudged
            // down half a unit.
            dAPE location = new dAPE((wO9U().Width - size.Width) / 2.0, (wO9U().Height - size.Height) / 2.0 + 0.5);
            pA5n rectangle = new pA5n(location, size);
            e.a1Jl().PFgp(text, font, yUir.zUBD().PrimaryTextColor.pABp(), rectangle);
        }

        private pA5n GetBarBounds()
        {
            if (!UUoO())
            {
                double x = 0.0;
                double y = 0.0;
                pA5n bounds = wO9U();
                // Width scales with Value, so 0.25 of 200 gives 50.
                double width = Value * bounds.Width;
                bounds = wO9U();
                return new pA5n(x, y, width, bounds.Height);
            }

            double num = animationOffset / 100.0;
            pA5n area = wO9U();
            // Offset 50 with Right 200 puts the block at x 100, and it is 20 wide for a 200-wide
            // control.
            double x2 = num * area.Right;
            double y2 = 0.0;
            area = wO9U();
            double width2 = area.Width * 0.1;
            area = wO9U();
            return new pA5n(x2, y2, width2, area.Height);
        }

        public override void Dispose()
        {
            // The timer is stopped and OnTimerTick is passed to JFxL before the timer is disposed.
            timer.Stop();
            timer.JFxL(OnTimerTick);
            timer.Dispose();
            base.Dispose();
        }
    }
}
