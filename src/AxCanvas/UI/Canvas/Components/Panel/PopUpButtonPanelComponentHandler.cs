/*
 * Draws a fixed-size button that leaves state editing. Its background follows the hover and
 * disabled render state, and the exit icon is centred in the hit bounds. A mouse-up calls
 * ExitStateEditing when the editor is not read-only. RelocatePopUpButton places the button
 * relative to the focused component's top-right corner.
 */
using AxCanvas.Controls;
using AxCanvas.UI.Canvas.States.Panel;
using Quaratia.Platform;
using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AxCanvas.UI.Canvas.Components.Panel
{
    public class PopUpButtonPanelComponentHandler : PanelComponentHandler
    {
        protected override ScalingMode ScalingModes => ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;

        /// <summary>
        /// Replaces the base rule, so only read-only mode disables this button and the state's
        /// editable flag is ignored.
        /// </summary>
        public override bool IsEnabled => !Editor.IsReadOnly;

        public override bool IsDraggable => false;

        public static PointD PopUpButtonSize => new PointD(17.0, 11.0);

        public PopUpButtonPanelComponentHandler(PanelComponentState state)
            : base(state)
        {
        }

        public override void Draw(IDrawingContext context)
        {
            RectD bounds = HitTestBounds(context);
            ButtonRenderState renderState = RenderState();
            using (Editor.Transform(context, false))
            {
                TextFormatting newOrFormatting = TextFormatting.FromSpace(bounds, 4.0, default(CornerStyle?), BoxModel.BorderBox, Quaratia.Platform.Position.All);
                context.DrawWithPadding(BackgroundColor(renderState).ToBrush(), newOrFormatting);
                UIGenerator.DrawSystemIcon(context, CanvasImages.exit_all_states, PointExtensions.Center(CanvasImages.exit_all_states.Size, bounds), renderState);
            }
        }

        public override bool MouseUp(PointD position)
        {
            if (IsEnabled)
            {
                Editor.ExitStateEditing(true);
            }
            // The click is reported as handled even when the button is disabled and nothing
            // happens.
            return true;
        }

        internal void RelocatePopUpButton()
        {
            RectD focusedBounds = Editor.FocusedComponentBounds();
            // Offsets the top-right corner by PopUpButtonSize (17, 11), e.g. a corner at (100, 40)
            // gives an origin of (117, 51), with the small button size.
            SetBounds(new RectD(focusedBounds.TopRight() + PopUpButtonSize, UIGenerator.SmallButtonSize));
        }
    }
}
