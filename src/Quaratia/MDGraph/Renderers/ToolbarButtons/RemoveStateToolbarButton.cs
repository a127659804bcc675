/*
 * Lower-right sub-button that, when allowed, clears the selection and hands removal to the owner
 * through ry3Y. It narrows DCSr() so the button is also unavailable when only one panel state
 * exists. GetRenderState then shows that case as Disabled.
 */
using UxuM = global::Quaratia.SizeD;
using exQj;
using G2e;
using Ix7j;
using norratra;
using KKj;
using uvO;
using vxqL = global::Geometry.Vector2D;

namespace Quaratia.MDGraph.Renderers.ToolbarButtons
{
    public class RemoveStateToolbarButton : ToolbarButton
    {
        public static readonly UxuM IconSize = Hv0.remove.Size;

        protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedLowerRight;

        public RemoveStateToolbarButton(BKC owner)
            : base(owner)
        { }

        /// <summary>
        /// With NumberOfPanelStates at 1 or less this is false, so the last state cannot be removed
        /// and the button renders disabled.
        /// </summary>
        public override bool DCSr() => base.DCSr() && Editor.zMzx().NumberOfPanelStates > 1;

        public override void Render(jx7C context)
        {
            var bounds = GetDeviceRect(context);
            var state = GetRenderState();
            using var _ = Editor.EnterContext(context, false);
            // The icon is drawn 2 units above center.
            HtN.Current.ovcc(context, dxQC.Center(IconSize, bounds) - new vxqL(0, 2), a2K.MouseOver(state), vxqL.Zero, a2K.Disabled(state), true);
        }

        public override bool xCUT(vxqL location)
        {
            if (DCSr())
            {
                Editor.ClearSelection(false, false);
                // Selection is cleared before ry3Y runs.
                GetOwner().ry3Y();
                return true;
            }
            else
            {
                return base.xCUT(location);
            }
        }
    }
}
