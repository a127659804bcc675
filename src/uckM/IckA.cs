/*
 * Paints two one-unit lines that meet at the LA4T point of the GO90 bounds, plus the canvas_zero
 * icon centred in those bounds, before the base class paints.
 */
using Quaratia.Platform;
using eAZd;
using f1JK;
using gUig;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using YOL6;

namespace uckM
{
    public class IckA : TOLR
    {
        public override void OnPaint(
            i1Ju e
        ) {
            PAk1 graphics = e.a1Jl();
            // This line runs from NA49 to one unit past LA4T in X.
            graphics.GFgX(
              yUir.zUBD().CL8b().VABz(1d),
              GO90().NA49(),
              GO90().LA4T() + new dAPE(1d, 0d));
            graphics.GFgX(
              yUir.zUBD().CL8b().VABz(1d),
              GO90().WA4F(),
              GO90().LA4T());
            EAkj.xAkT icon = pU1q.HU1M.canvas_zero;
            // The icon's own size is centred inside GO90 and the result is passed through zA5k
            // before drawing.
            yUir.MUiv(
              graphics,
              icon,
              PAZt.Center(
                icon.Size.ToRect(),
                GO90()
              ).zA5k(),
              ButtonRenderState.Default);
            base.OnPaint(e);
        }
        public IckA()
        {
        }
    }

}
