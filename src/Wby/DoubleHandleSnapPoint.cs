using System;

namespace Wby
{
    /// <summary>
    /// Marker dragged across the colour surface; its centre, not its top-left, is the point sampled
    /// for colour.
    /// </summary>
    public class DoubleHandleSnapPoint : Ywq.Gwu
    {
        private readonly bVl.LVj surface;

        /// <summary>
        /// The marker is 10 by 10, the size ClampBounds describes, and samples the given surface.
        /// </summary>
        public DoubleHandleSnapPoint(bVl.LVj surface)
        {
            Lraj.eraw.uYtZJ6();
            this.surface = surface;
            Size = new xrnm.wrnp(10d, 10d);
        }

        /// <summary>
        /// Centre is Location plus half the size, so setting it shifts Location back by half width
        /// and height.
        /// </summary>
        public irxv.srxh Center {
            get { return new irxv.srxh(Location.X + Width / 2d, Location.Y + Height / 2d); }
            set {
                 Location = new irxv.srxh(value.X - Width / 2d, value.Y - Height / 2d);
            }
        }

        private double SurfaceHeight => surface.Height;

        private double SurfaceWidth => surface.Width;


        protected override void OnLocationChanged(EventArgs a)
        {
            base.OnLocationChanged(a);
            WYUT(false, false);
        }

        public override void OnGotFocus(EventArgs a) {
            base.OnGotFocus(a);
            jYQP(true);
        }

        public override void bFrM(K7T.C7v a) {
            Host.VYT1();
            WYUT(false, false);
            base.bFrM(a);
        }

        public override void GFvf(K7T.C7v a) {
            if (yYLP()) {
                Focus();
                jYQP(true);
            }
        }


        public override void PFvW(K7T.C7v a) {
            if (!yYLP()) return;
            // Moves only while the drag state holds; otherwise the host is notified instead.
            if (CYQZ()) {
                irxv.srxh newPoint = HYUR(a.Location);
                ClampBounds(newPoint);
            }
            else Host.VYT1();
        }

        /// <summary>
        /// Target is converted to surface coordinates and clamped to 0..SurfaceWidth and
        /// 0..SurfaceHeight, so the centre never leaves the surface. Half of the marker may
        /// overhang the edge.
        /// </summary>
        private void ClampBounds(irxv.srxh target) {
            WYUT(false, false);
            irxv.srxh point = surface.yYUi(target);

            if (point.X < 0.0) point.X = 0.0;
            if (point.Y < 0.0) point.Y = 0.0;


            if (point.X > SurfaceWidth) point.X = SurfaceWidth;
            if (point.Y > SurfaceHeight) point.Y = SurfaceHeight;

            // Converts the clamped centre to a top-left position. A 10x10 marker at centre (0,0)
            // gets Location (-5,-5).
            point.Y = point.Y - Height / 2d;
            point.X = point.X - Width / 2d;
            Location = point;
        }


        public override void OnPaint(N7s.v7P a) {
            base.OnPaint(a);
            lrbk.FrbA g = a.OqSN();
            ShapeGeometry.ShapePath border = new ShapeGeometry.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
            border.Ellipse((zrxP.Erx4)CYQ8());
            using (var _ = lrVk.hrVA.vnvb(g, default(irxv.srxh), double.NaN, double.NaN)) {
                // Fills the marker with the surface colour under its centre, so it shows what it
                // sits on.
                XrKJ.WrKo color = surface.getColor(Center);
                g.YFQo(color.mnQn(), CYQ8());
                g.gFQJ(0d, 0d, 4d, XrKJ.WrKo.Black, true);
                g.yF5q(new Rendering.Stroke(XrKJ.WrKo.WnfR(), 2.5), border);
            }
        }

    }
}
