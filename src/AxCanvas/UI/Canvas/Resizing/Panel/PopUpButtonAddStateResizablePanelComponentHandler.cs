/*
 * Draws a button that adds a new state to the current panel diagram and then shows a diagram.
 * Drawing follows the other pop-up buttons: a padded background chosen by render state and a
 * centred add-state icon. On mouse-up, when enabled, it appends an add-state edit, refreshes the
 * editor, then shows the last entry of PanelDiagrams.
 */
using AxCanvas.Controls;
using AxCanvas.UI.Canvas.Components.Panel;
using AxCanvas.UI.Canvas.States.Panel;
using AxCanvas.UI.Canvas.Support;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Types.Document.ModelObjects;
using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AxCanvas.UI.Canvas.Resizing.Panel
{
    public class PopUpButtonAddStateResizablePanelComponentHandler : PanelComponentHandler
    {
        protected override ScalingMode ScalingModes => ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;

        public PopUpButtonAddStateResizablePanelComponentHandler(PanelComponentState state)
            : base(state)
        {
        }

        public override void Draw(IDrawingContext context)
        {
            RectD position = HitTestBounds(context);
            ButtonRenderState renderState = RenderState();
            using (Editor.Transform(context, false))
            {
                TextFormatting useTextFormatting = TextFormatting.FromSpace(position, 4.0, default(CornerStyle?), BoxModel.BorderBox, Quaratia.Platform.Position.All);
                context.DrawWithPadding(BackgroundColor(renderState).ToBrush(), useTextFormatting);
                UIGenerator.DrawSystemIcon(context, CanvasImages.add_state_editor, PointExtensions.Center(CanvasImages.add_state_editor.Size, position), renderState);
            }
        }

        public override bool MouseUp(PointD clickPosition)
        {
            if (IsEnabled)
            {
                // Order matters here: the edit is appended and the editor refreshed before the
                // last panel diagram is read, so the diagram shown is taken after the edit.
                Editor.AppendPanelStatesEdit(DynamicPanelStatesEdit.AddState(Editor.CurrentPanelDiagram), true);
                Editor.Refresh(false, false);
                Editor.ShowPanelDiagram(CollectionsExtensions.Last<SketchPanelDiagram>(Editor.CurrentPanelDiagram.PanelDiagrams), null);
            }
            return true;
        }

        public override bool MouseDown(AxMouseButtons button = AxMouseButtons.Left)
        {
            // Mouse-down is always reported as handled; the action itself runs only on mouse-up.
            return true;
        }

        public override bool AcceptsMouse()
        {
            // Accepts the mouse even when disabled, unlike the base rule; MouseUp still checks
            // IsEnabled before acting.
            return true;
        }
    }
}
