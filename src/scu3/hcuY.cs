/*
 * Abstract hot zone that draws into bounds it gets from the editor, and records a rectangle's
 * horizontal and vertical extents in two EVEC fields. The one-argument KLZy computes those bounds
 * through Editor.bcMN and hands them to the abstract overload.
 */
using xAkU;
using pA5n = global::Geometry.Rect;
using Mcac.YcaN;
using IcuF;

namespace scu3
{
    public abstract class hcuY : lcuL
    {
        #region Data

        protected readonly EVEC ncuw = new EVEC();
        protected readonly EVEC Fcut = new EVEC();

        #endregion Data

        protected hcuY(xcSS.tcSZ tool) : base(tool)
        {
        }

        #region Behavior

        protected abstract void KLZy(PAk1 renderer, pA5n bounds);

        public override void KLZy(PAk1 renderer)
        {
            this.KLZy(renderer, this.Editor.bcMN(this.ccl3().UA8i()));
        }

        #endregion Behavior

        #region Rendering

        public void rcuG(pA5n bounds)
        {
            pA5n rectangle;

            // The rectangle is shifted by lA5l(0), then by subtracting the tool's HLkw offset
            // (Editor.zcj5()), before its edges are stored.
            rectangle = bounds.lA5l(0) - this.ycus().HLkw();

            this.ncuw.Set(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(203354), new object[]
            {
                rectangle.Left,
                rectangle.Width
            }));

            this.Fcut.Set(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(203384), new object[]
            {
                rectangle.Top,
                rectangle.Height
            }));
        }

        #endregion Rendering
    }
}
