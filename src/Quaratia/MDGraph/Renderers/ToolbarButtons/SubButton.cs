/*
 * Sub-button that is never shown, since Visible always returns false. Render centers a zero-size
 * icon in its bounds, shifted 1 unit up. xCUT only forwards to the base class.
 */
using exQj;
using G2e;
using Ix7j;
using norratra;
using KKj;
using vxqL = global::Geometry.Vector2D;

namespace Quaratia.MDGraph.Renderers.ToolbarButtons
{
    public class SubButton : ToolbarButton
    {
        public static readonly global::Quaratia.SizeD IconSize = global::Quaratia.SizeD.Zero;

        protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedLowerRight;

        public override bool Visible => false;

        public SubButton(BKC owner)
            : base(owner)
        { }

        public override void Render(jx7C context)
        {
            var bounds = GetDeviceRect(context);
            var state = GetRenderState();
            using var _ = Editor.EnterContext(context, false);
            // The shift is 1 unit, where RemoveStateToolbarButton uses 2.
            HtN.Current.TvcN(context, dxQC.Center(IconSize, bounds) - new vxqL(0, 1), a2K.MouseOver(state), vxqL.Zero, a2K.Disabled(state), true);
        }

        public override bool xCUT(vxqL location)
        {
            return base.xCUT(location);
        }
    }
}
