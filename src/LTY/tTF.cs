/*
 * A control that paints a shape backed by a generic model: it fills an inset rectangle, takes its
 * color from the model when the model implements vCg, then draws a single line or an inner frame
 * depending on the model's peW result. On the lCMn event it calls into the model and host before
 * base handling. It also exposes a static instance field.
 */
using Newtonsoft.Json;
using System;

namespace LTY
{
    public class tTF : Gnl.Unr
    {
        public tTF(OTJ.ATN<uTC.ETT> a)
        {
            VxDz.txDm.oWct5B();
            _model = a;
        }

        public override void OnPaint(rvy.pvb a)
        {
            var rect = this.Bounds.WWyQ() + new gxqi.Qxqy(4, 4, -9, -9);

            nxAg.NxAU color = norratra.HtN.avcn().nCet();
            // Casting through object lets the as-test compile for any model type; otherwise the
            // default color is kept.
            var styled = (object)_model as bC5.vCg;
            if (styled != null)
            {
                color = styled.WhRV().xhR1();
            }

            a.uvkq().tCym(color.Pm7S(), rect);

            if (_model.peW())
            {
                // A horizontal line five units below the rectangle's top, inset three units from
                // each side.
                a.uvkq().oCyy(nxAg.NxAU.gmHA().lm7n(1), new global::Geometry.Vector2D(rect.X + 3, rect.Y + 5), new global::Geometry.Vector2D(rect.Right - 3, rect.Y + 5));
            }
            else
            {
                norratra.HtN.CveV(a.uvkq(), rect + new gxqi.Qxqy(3, 3, -6, -6), nxAg.NxAU.gmHA().lm7n(1), global::Quaratia.RectD.Zero);
            }

            base.OnPaint(a);
        }

        public override void lCMn(QvZ.Sv4 a)
        {
            _model.xeq();
            _model.PC4M();
            Host.HsVB();
            a.evkM(true);
            base.lCMn(a);
        }

        protected override void mC2Q(EventArgs a)
        {
            this.Invalidate(false, false);
            base.mC2Q(a);
        }

        internal static bool IsInstanceMissing()
        {
            return _instance == null;
        }

        internal static tTF GetInstance()
        {
            return _instance;
        }

        private OTJ.ATN<uTC.ETT> _model = null;
        private static tTF _instance;
    }
}
