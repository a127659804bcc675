/*
 * Implements an 11-by-11 handle widget that the pointer drags across the picker given to its
 * constructor. Pointer positions go to screen coordinates, then into the picker's coordinates, are
 * clamped to the picker's size, and are shifted by half the handle size so the handle's center
 * lands on the clamped point. Painting fills an ellipse with the color the picker reports for the
 * handle's center.
 */
using System;
using Ix7j;
using nxAg;
using QvZ;
using rvy;
using rxAc;
using zxA9 = global::Strokes.StrokePen;
using vxqL = global::Geometry.Vector2D;

namespace K7s
{
    using Widget = Gnl.Unr;

    public class rQz : Widget
    {
        readonly qQm.WQw picker;

        public rQz(qQm.WQw picker)
        {
            VxDz.txDm.oWct5B();
            this.picker = picker;
            Width = 11.0;
            Height = 11.0;
        }

        public vxqL T60()
        {
            var top = this.Location;
            var left = this.Location;
            // The center is Location plus half the size, so a handle at (20, 30) gives (25.5,
            // 35.5); P6v does the inverse.
            vxqL vxqL = new vxqL(left.X + Width / 2.0, top.Y + Height / 2.0);
            return vxqL;
        }

        public void P6v(vxqL center)
        {
            Location = new vxqL(center.X - Width / 2.0, center.Y - Height / 2.0);
        }

        double MaxX()
        {
            return picker.Width;
        }

        double MaxY()
        {
            return picker.Height;
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Repaints at the new position after every move.
            Invalidate(false, false);
        }

        public override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SetFocused(true);
        }

        public override void lCMn(Sv4 e)
        {
            if (IsEffectivelyActive())
            {
                Focus();
                SetFocused(true);
            }
        }

        public override void qC2J(Sv4 e)
        {
            Host.BsFS();
            Invalidate(false, false);
            base.qC2J(e);
        }

        public override void QCMc(Sv4 e)
        {
            if (IsEffectivelyActive())
            {
                // While csoO() holds, the handle follows the pointer; otherwise Host.BsFS() runs
                // instead.
                if (csoO())
                {
                    vxqL vxqL = this.PointToScreen(e.Location);
                    MoveTo(vxqL);
                }
                else
                {
                    Host.BsFS();
                }
            }
        }

        void MoveTo(vxqL point)
        {
            // Invalidates the old area before Location changes; OnLocationChanged then invalidates
            // the new one.
            Invalidate(false, false);
            vxqL vxqL = picker.PointFromScreen(point);
            // The clamp bounds the center, not the edges, so half the handle can overhang: x = -4
            // becomes 0, then Location.X = -5.5.
            if (vxqL.X < 0.0)
                vxqL.X = 0.0;
            if (vxqL.X > MaxX())
                vxqL.X = MaxX();
            if (vxqL.Y < 0.0)
                vxqL.Y = 0.0;
            if (vxqL.Y > MaxY())
                vxqL.Y = MaxY();
            vxqL.X = vxqL.X - Width / 2.0;
            vxqL.Y = vxqL.Y - Height / 2.0;
            Location = vxqL;
        }

        public override void OnPaint(pvb e)
        {
            base.OnPaint(e);
            Ix7j.jx7C canvas = e.uvkq();
            PathData fxAB = new PathData(0.0, Quaratia.Platform.BoxModel.BorderBox);
            fxAB.AddEllipse(ClientRectangle);
            using (exQj.dxQC.km68(canvas, default(vxqL), double.NaN, double.NaN))
            {
                // The color is sampled at T60(), the handle's center, so the fill shows the color
                // under that point.
                NxAU color = picker.KY2(T60());
                canvas.uCyb(color.Pm7S(), ClientRectangle);
                canvas.HCxV(0.0, 0.0, 4.0, NxAU.Black, true);
                canvas.tCyd(new zxA9(NxAU.gmHA(), 2.5), fxAB);
            }
        }
    }
}
