/*
 * Lower-right sub-button that draws an icon centered in its bounds and, when DCSr() is true,
 * duplicates the dynamic panel's current state. DuplicateState returns the edit and, through
 * newIndex, the index of the copy. After mMUh applies the edit, the diagram at that index is
 * updated. When DCSr() is false the call falls through to the base xCUT.
 */
using Quaratia.DocumentModel.Objects;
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
    public class DuplicateSubButton : ToolbarButton
    {
        /// <summary>
        /// Taken from the duplicate resource so the centering in Render uses that icon's size.
        /// </summary>
        public static readonly UxuM IconSize = Hv0.duplicate.Size;

        protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedLowerRight;

        public DuplicateSubButton(BKC owner)
            : base(owner)
        { }

        public override void Render(jx7C context)
        {
            var bounds = GetDeviceRect(context);
            var state = GetRenderState();
            using var _ = Editor.EnterContext(context, false);
            HtN.Current.rvce(context, dxQC.Center(IconSize, bounds), a2K.MouseOver(state), vxqL.Zero, a2K.Disabled(state), true);
        }

        public override bool xCUT(vxqL location)
        {
            if (DCSr())
            {
                var edit = DynamicPanelStatesEdit.DuplicateState(GetDynamicPanel().CurrentPanelState, out var newIndex);
                Editor.mMUh(edit, true);
                // The diagram is looked up by newIndex only after the edit is applied, so the
                // lookup runs once the copy is in place.
                GetDynamicPanel().GetPanelDiagram(newIndex).Update(Qwt.awv.Normal(Editor.wMpA(), true, false, false, true));
                return true;
            }
            return base.xCUT(location);
        }
    }
}
