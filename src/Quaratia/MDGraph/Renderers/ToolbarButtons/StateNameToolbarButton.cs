/*
 * Toolbar label that draws a rounded box holding localized text looked up under the key
 * CurrentState, and dims it when DCSr() is false. It has no xCUT override. RefreshLabel is empty,
 * so the text stays whatever LabelText was set to when the type was initialized.
 */
using UxuM = global::Quaratia.SizeD;
using exQj;
using Ix7j;
using norratra;
using KKj;
using nxAg;
using pxAF;
using vxqL = global::Geometry.Vector2D;

namespace Quaratia.MDGraph.Renderers.ToolbarButtons
{
    public class StateNameToolbarButton : ToolbarButton
    {
        /// <summary>
        /// Static readonly, so the lookup runs once, at type initialization.
        /// </summary>
        readonly static string LabelText = hVv.VV2.DT1g("CurrentState");

        readonly static UxuM LabelSize = new UxuM(48, 15);

        protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedOverallPosition;

        /// <summary>
        /// Read from HtN.Current on each access, not cached.
        /// </summary>
        gxAJ Font => HtN.Current.BvNx();

        public StateNameToolbarButton(BKC owner)
            : base(owner)
        { }

        public override void Render(jx7C context)
        {
            var bounds = GetDeviceRect(context);
            // Unlike the other buttons, this one neither enters Editor.EnterContext nor uses
            // GetRenderState, so hovering does not change the drawing.
            using (var _ = dxQC.fm6d(context, default(vxqL)))
            {
                var box = rxAc.PathData.FromRoundedCorners(bounds, 4, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                // Background alpha is 0.5 when DCSr() is true and 0.2 otherwise.
                context.gCy3(NxAU.gmHA().WithAlpha(DCSr() ? 0.5 : 0.2).Pm7S(), box);
                var textColor = HtN.avcn().evEr();
                if (!DCSr())
                {
                    // This is the same rveZ call that GetBackgroundColor uses for disabled
                    // backgrounds.
                    textColor = HtN.rveZ(textColor);
                }
                context.fCxL(LabelText, Font, textColor.Pm7S(), bounds, bxAt.VxAv.cmSk());
            }
        }

        public void RefreshLabel()
        { }
    }
}
