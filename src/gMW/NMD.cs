/*
 * Hot zone that edits one value of a qMR designer with the pointer. Each press or move stores the
 * designer's value for the pointer position, and vCUg or CCUr commits the last stored value
 * through vyMF. The zone starts inactive, and byyV places its bounds from the designer's two
 * points. Render draws the gradient's Center-to-Axis1 line and, when myMr holds, an ellipse.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Ix7j;
using ISP;
using eMb;
using SxqS;
using zxA9 = global::Strokes.StrokePen;
using vxqL = global::Geometry.Vector2D;
using exQj;
using UxuM = global::Quaratia.SizeD;
using OSi;
using bxT8;
using rxAc;
using nxAg;

namespace gMW
{
    public class NMD : ModeHotZone
    {
        private readonly qMR designer;
        /// <summary>
        /// Holds the last result of byM9. It is written by every pointer callback and reaches the
        /// designer only when vCUg or CCUr runs, so a commit with no earlier capture sends the
        /// default 0.
        /// </summary>
        private double pendingValue;

        public override int GetPriority()
        {
            return 1;
        }

        public override bool WCUw()
        {
            return true;
        }

        protected override ScalingMode GetScalingMode()
        {
            return ScalingMode.Scalable;
        }

        public override rxTa GetStyle()
        {
            return OSi.xSy.fyxm();
        }

        public NMD(qMR a) : base(a)
        {
            base.SetActive(false);
            this.designer = a;
            base.SetOrder(1280);
        }

        public void byyV()
        {
            designer.NyM8(out vxqL start, out vxqL a);
            // Example: points (0,0) and (10,4) give a midpoint of (5,2), which goes to wWyY along
            // with the second point and 20.0.
            vxqL a2 = (start + a) * 0.5;
            SetBounds(SxqM.wWyY(a2, a, 20.0));
        }

        public override bool KCUW(vxqL a)
        {
            CaptureValue(a);
            return base.KCUW(a);
        }

        private void CaptureValue(vxqL a)
        {
            pendingValue = designer.byM9(a);
        }

        public override bool xCUT(vxqL a)
        {
            CaptureValue(a);
            return base.KCUW(a);
        }

        public override bool fCUq(vxqL a)
        {
            CaptureValue(a);
            return base.fCUq(a);
        }

        public override bool vCUg()
        {
            designer.vyMF(pendingValue);
            return base.vCUg();
        }

        public override bool CCUr()
        {
            designer.vyMF(pendingValue);
            return base.CCUr();
        }

        public override void Render(jx7C a)
        {
            vxqL point = dxQC.emru(designer.JyM3(GradientPointType.Center), a);
            vxqL point2 = dxQC.emru(designer.JyM3(GradientPointType.Axis1), a);
            // box stays null unless myMr holds, and the same test guards its use below.
            SxqM box = null;
            if (designer.myMr())
            {
                box = new SxqM(dxQC.Cmr0(designer.Xyyu.RCh7(), a), designer.Xyyu.aChq(), designer.Xyyu.kChT());
            }
            // The finally block disposes what fm6d returned even if a draw call throws, and it
            // allows a null return.
            IDisposable idisposable = dxQC.fm6d(a, default(vxqL));
            try
            {
                // Each shape is stroked twice, first with the 4-wide black pen and then with the
                // 2-wide pen on top. The thin line therefore shows a black edge 1 unit wide on
                // each side.
                zxA9 outerPen = new zxA9(NxAU.Black, 4.0);
                zxA9 innerPen = new zxA9(NxAU.gmHA(), 2.0);
                a.oCyy(outerPen, point2, point);
                a.oCyy(innerPen, point2, point);
                if (designer.myMr())
                {
                    PathData outline = PathData.FromEllipse(box, 2.0, BoxModel.BorderBox);
                    a.tCyd(outerPen, outline);
                    a.tCyd(innerPen, outline);
                }
            }
            finally
            {
                if (idisposable != null)
                {
                    idisposable.Dispose();
                }
            }
        }
    }
}
