using GnV;
using vxqL = global::Geometry.Vector2D;

namespace GnG
{
    /// <summary>
    /// Thumb dragged inside a hnq.Gn7 slider; xsZ1() is null when the parent is not a slider, and
    /// members that use it then fail.
    /// </summary>
    public abstract class yn8 : JnP
    {
        /// <summary>
        /// Position of the thumb along the slider, from 0 to 1.
        /// </summary>
        public abstract double xCFm();

        public abstract void JCEL(double relative);

        public hnq.Gn7 xsZ1()
        {
            return Parent as hnq.Gn7;
        }

        /// <summary>
        /// Largest pointer Y that keeps the whole thumb inside the slider when the pointer marks
        /// the thumb centre.
        /// </summary>
        protected double fsZE()
        {
            return xsZ1().Height - Height / 2d;
        }

        protected abstract void CCEK(vxqL location);

        public override void lCMn(QvZ.Sv4 e)
        {
            if (!IsEffectivelyActive())
            {
                return;
            }
            Focus();
            SetFocused(true);
            xsZ1().Hsl8(e);
        }

        public override void qC2J(QvZ.Sv4 e)
        {
            Host.BsFS();
            Invalidate(false, false);
            base.qC2J(e);
            xsZ1().hslo(e);
        }

        public override void QCMc(QvZ.Sv4 e)
        {
            if (!IsEffectivelyActive())
            {
                return;
            }
            if (csoO())
            {
                CCEK(PointToScreen(e.Location));
            }
            else
            {
                Host.BsFS();
            }
        }
    }
}
