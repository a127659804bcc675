/*
 * Toolbar button that draws a rounded box holding the add_state_editor icon and, in xCUT, adds a
 * panel state when DCSr() is true. Render builds its background and icon state from the base
 * class's GetRenderState. In xCUT the edit goes through mMUh first, then the selection is cleared,
 * then eM6m receives the last entry of PanelDiagrams.
 */
using Quaratia.DocumentModel.Objects;
using exQj;
using Ix7j;
using norratra;
using KKj;
using uvO;
using vxqL = global::Geometry.Vector2D;
using Wgh;

namespace Quaratia.MDGraph.Renderers.ToolbarButtons
{
    public class AddNewStateToolbarButton : ToolbarButton
    {
        protected override Quaratia.Platform.ScalingMode GetScalingMode() => Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedOverallPosition;

        public AddNewStateToolbarButton(BKC owner)
            : base(owner)
        { }

        public override void Render(jx7C context)
        {
            var bounds = GetDeviceRect(context);
            var state = GetRenderState();
            using var _ = Editor.EnterContext(context, false);
            // Corner radius 4 is the same one the other boxed toolbar buttons use.
            var box = rxAc.PathData.FromRoundedCorners(bounds, 4, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
            context.gCy3(GetBackgroundColor(state).Pm7S(), box);
            HtN.Cveo(context, uvO.Hv0.add_state_editor, dxQC.Center(uvO.Hv0.add_state_editor.Size, bounds), state);
        }

        public override bool xCUT(vxqL location)
        {
            if (DCSr())
            {
                Editor.mMUh(DynamicPanelStatesEdit.GetAddNewPanelState(Editor.zMzx()), true);
                Editor.ClearSelection(false, false);
                // The edit has already been applied through mMUh, so PanelDiagrams is read after
                // the add.
                Editor.eM6m(zgc.Last(Editor.zMzx().PanelDiagrams), null);
            }
            // Returns true even when DCSr() is false and nothing was done.
            return true;
        }

        public override bool HandlesButton(Quaratia.Platform.AxMouseButtons button = Quaratia.Platform.AxMouseButtons.Left) => true;

        public override bool BCSX() => true;
    }
}
