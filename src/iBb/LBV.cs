/*
 * Paints the widget by drawing two lines in the theme's IconStrokeColor along points of its bounds
 * from xYLk(). It then draws the canvas_zero icon centred in those bounds and finally calls the
 * base paint.
 */
using Quaratia.Core;
using Quaratia.Platform;

namespace iBb
{
    public class LBV : Ywq.Gwu
    {
        public LBV()
        {
            Lraj.eraw.uYtZJ6();
        }

        public override void OnPaint(N7s.v7P e)
        {
            lrbk.FrbA graphics = e.OqSN();
            // The end point is shifted one unit along X.
            graphics.dF52(hOX.TOf.Uqam().IconStrokeColor.cnQc(1d), xYLk().qc7s(), xYLk().yc79() + new irxv.srxh(1d, 0d));
            graphics.dF52(hOX.TOf.Uqam().IconStrokeColor.cnQc(1d), xYLk().dc7A(), xYLk().yc79());
            BrbP.Jrb4 icon = t7O.c77.canvas_zero;
            DrxM.prxs point = lrVk.hrVA.Center(icon.Size.CcIg(), xYLk()).bc7r();
            hOX.TOf.XqMF(graphics, icon, point, ButtonRenderState.Default);
            base.OnPaint(e);
        }
    }
}
