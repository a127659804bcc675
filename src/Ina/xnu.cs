using System;

namespace Ina
{
    /// <summary>
    /// The plain horizontal slider of build C (used by OAP.SliderNumberBox): the square thumb
    /// VnZ.Sn4 runs along a line drawn through the middle of the control. The range and value
    /// come from hnq.Gn7.
    /// </summary>
    public class xnu : hnq.Gn7
    {
        public xnu() : base(false, new VnZ.Sn4())
        {
            // As tall as a regular control, so the thumb has room and lines up with the box
            // beside it.
            Height = AppRuntime.AppHost.Assets.bvNL();
        }

        /// <summary>
        /// The track runs between the thumb's two end positions (half a thumb in from each side),
        /// 2 units wide, in the thumb's outline colour, or the disabled colour when inactive.
        /// </summary>
        public override void OnPaint(rvy.pvb args)
        {
            Ix7j.jx7C graphics = args.uvkq();
            double inset = SsZW.Width / 2d;
            double middle = Math.Round(Height / 2d);
            nxAg.NxAU color = IsEffectivelyActive() ? norratra.HtN.avcn().SoftContrastUiColor : norratra.HtN.avcn().uCiP();
            graphics.oCyy(new global::Strokes.StrokePen(color, 2d), new global::Geometry.Vector2D(inset, middle), new global::Geometry.Vector2D(Width - inset, middle));
            base.OnPaint(args);
        }
    }
}
