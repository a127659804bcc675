/*
 * Boxed toolbar button that draws the exit_all_states icon. xCUT calls Editor.BM6s(true) when
 * DCSr() is true and returns true in every case. UpdatePosition places the button at the point
 * from the editor bounds plus GetOffset, with size HtN.PvUJ. It reads Editor.OMjx() on each call,
 * so it has to run again for the button to follow changed bounds.
 */
using exQj;
using gxqi;
using Ix7j;
using norratra;
using KKj;
using uvO;
using vxqL = global::Geometry.Vector2D;

namespace Quaratia.MDGraph.Renderers.ToolbarButtons
{
    public class ExitAllStatesToolbarButton : ToolbarButton
    {
        protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedOverallPosition;

        public ExitAllStatesToolbarButton(BKC owner)
            : base(owner)
        { }

        public override void Render(jx7C context)
        {
            var bounds = GetDeviceRect(context);
            var state = GetRenderState();
            using var _ = Editor.EnterContext(context, false);
            var box = rxAc.PathData.FromRoundedCorners(bounds, 4, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
            context.gCy3(GetBackgroundColor(state).Pm7S(), box);
            HtN.Cveo(context, uvO.Hv0.exit_all_states, dxQC.Center(uvO.Hv0.exit_all_states.Size, bounds), state);
        }

        public override bool xCUT(vxqL location)
        {
            if (DCSr())
            {
                Editor.BM6s(true);
            }
            return true;
        }

        /// <summary>
        /// Fixed offset of 17 by 11. For example, a wChI() point of (100, 50) places the button at
        /// (117, 61).
        /// </summary>
        public static vxqL GetOffset() => new(17, 11);

        internal void UpdatePosition()
        {
            var editorBounds = Editor.OMjx();
            SetRectangle(new Qxqy(editorBounds.wChI() + GetOffset(), HtN.PvUJ));
        }
    }
}
