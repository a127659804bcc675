/*
 * Keeps an element inside its parent (xsZ1()) and converts between a screen point, an absolute Y
 * and a fraction of the parent's free height (parent height minus own height); JCEL and xCFm are
 * inverses.
 */
using System;
using GnG;
using vxqL = global::Geometry.Vector2D;

namespace NnC
{
    public abstract class XnT : yn8
    {
        protected override void CCEK(vxqL location)
        {
            var parent = xsZ1();
            var p = parent.PointFromScreen(location);
            if (p.Y < 0)
            {
                p.Y = 0;
            }
            if (p.Y > fsZE())
            {
                p.Y = fsZE();
            }
            location = parent.PointToScreen(p);
            var l = parent.PointFromScreen(location);
            // The clamped point becomes the element's centre, so half the height is subtracted and
            // the result floored at zero.
            Location = new vxqL(Location.X, System.Math.Max(0, l.Y - Height / 2));
        }

        public override double xCFm()
        {
            // Example: parent Height 100 and own Height 10 give 90 free pixels, so Y 45 returns
            // 0.5; JCEL(0.5) sets Y back to 45.
            return System.Math.Max(Y / (xsZ1().Height - Height), 0);
        }

        public override void JCEL(double relative)
        {
            Y = relative * (xsZ1().Height - Height);
            xsZ1().Invalidate(false, false);
        }
    }
}
