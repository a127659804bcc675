/*
 * Paints a 10×10 round indicator whose fill and 2-pixel outline colours follow the control's
 * active state.
 */
using rvy;
using rxAc;
using vxqL = global::Geometry.Vector2D;
using vnL;

namespace VnZ
{
    public class Sn4 : wnj
    {
        public Sn4()
        {
            Width = 10;
            Height = 10;
        }

        public override void OnPaint(pvb args)
        {
            base.OnPaint(args);
            var graphics = args.uvkq();
            var box = new PathData(null, Quaratia.Platform.BoxModel.BorderBox);
            box.VmNu(new global::Quaratia.RectD(2));
            box.AddEllipse(new gxqi.Qxqy(new vxqL(0, 0), Size));
            graphics.gCy3(new bxAi.MxAy(IsEffectivelyActive() ? nxAg.NxAU.gmHA() : norratra.HtN.avcn().MediumUiColor), box);
            // When active, csoO() picks the accent colour over the soft-contrast one; when
            // inactive, uCiP() sets the outline colour.
            graphics.tCyd(new global::Strokes.StrokePen(IsEffectivelyActive() ? (csoO() ? norratra.HtN.avcn().PrimaryUiAccentColor : norratra.HtN.avcn().SoftContrastUiColor) : norratra.HtN.avcn().uCiP() , 2), box);
        }
    }
}
