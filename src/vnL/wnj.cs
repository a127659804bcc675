using System;
using GnG;
using vxqL = global::Geometry.Vector2D;

namespace vnL
{
    /// <summary>
    /// Horizontal thumb whose X stays within the parent's track; the horizontal twin of NnC.XnT.
    /// </summary>
    public abstract class wnj : yn8
    {
        /// <summary>
        /// The pointer is clamped to the range 0 to the parent width less half the thumb width,
        /// in parent coordinates, then the thumb is centred on it with its left edge never below
        /// 0; the thumb keeps its Y while dragged.
        /// </summary>
        protected override void CCEK(vxqL location)
        {
            var parent = xsZ1();
            var p = parent.PointFromScreen(location);
            if (p.X < 0)
            {
                p.X = 0;
            }
            double maxCenterX = parent.Width - Width / 2d;
            if (p.X > maxCenterX)
            {
                p.X = maxCenterX;
            }
            location = parent.PointToScreen(p);
            var l = parent.PointFromScreen(location);
            Location = new vxqL(Math.Max(0, l.X - Width / 2d), Location.Y);
        }

        public override double xCFm()
        {
            // Negative positions report as 0; a thumb as wide as its parent divides by zero.
            return Math.Max(X / (xsZ1().Width - Width), 0);
        }

        public override void JCEL(double relative)
        {
            X = relative * (xsZ1().Width - Width);
            xsZ1().Invalidate(false, false);
        }
    }
}
