/*
 * Draws a duplicate button anchored to the lower right, with a margin of 32 set at construction.
 * On mouse-up it duplicates the panel's current state when enabled. Drawing delegates to
 * DrawDuplicateButton, passing the hover and disabled flags split out of the render state.
 */
using AxCanvas.Controls;
using AxCanvas.UI.Canvas.Components.Panel;
using AxCanvas.UI.Canvas.States.Panel;
using Quaratia.Platform;
using SizeD = global::Geometry.Size2D;
using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AxCanvas.UI.Canvas.Resizing.Panel
{
    public class PopUpButtonDuplicateResizablePanelComponentHandler : PanelComponentHandler
    {
        /// <summary>
        /// Read once from the duplicate image and used to centre the icon in the hit bounds.
        /// </summary>
        public static readonly SizeD DuplicateIconSize = CanvasImages.duplicate.Size;

        protected override ScalingMode ScalingModes => ScalingMode.FixedSize | ScalingMode.FixedLowerRight;

        public PopUpButtonDuplicateResizablePanelComponentHandler(PanelComponentState state)
            : base(state)
        {
            SetMargin(32);
        }

        public override void Draw(IDrawingContext context)
        {
            RectD exactBounds = HitTestBounds(context);
            ButtonRenderState renderState = RenderState();
            using (Editor.Transform(context, false))
            {
                UIGenerator.Current.DrawDuplicateButton(context, PointExtensions.Center(DuplicateIconSize, exactBounds), RenderStateExtensions.MouseOver(renderState), PointD.Zero, RenderStateExtensions.Disabled(renderState), true);
            }
        }

        public override bool MouseUp(PointD position)
        {
            if (Duplicate())
            {
                return true;
            }
            // When disabled, Duplicate returns false and the base mouse-up handling decides the
            // result.
            return base.MouseUp(position);
        }

        private bool Duplicate()
        {
            if (IsEnabled)
            {
                Editor.DuplicateState(Panel.CurrentPanelState);
            }
            return IsEnabled;
        }
    }
}
