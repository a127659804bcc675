/*
 * Draws a translucent label button and owns a callout overlay that carries the all-states callout.
 * The constructor measures LabelText in the label font, places the callout to the right of that
 * width, and registers the overlay with the editor. Setting Visible also shows or hides the
 * overlay, so the two stay in step. Drawing uses a neutral background whose alpha drops when
 * disabled and a label colour that fades the same way.
 */
using AxCanvas.Controls;
using AxCanvas.UI.Canvas.Components.Panel;
using AxCanvas.UI.Canvas.States.Panel;
using Quaratia.MVC.Editor.UI.ViewModels.Editors.CanvasEditor;
using Quaratia.Platform;
using SizeD = global::Geometry.Size2D;
using RectD = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace AxCanvas.UI.Canvas.Resizing.Panel
{
    public class PopUpButtonResizablePanelComponentHandler : PanelComponentHandler
    {
        public Overlay CalloutOverlay;
        public Callout AllStatesCallout;
        private static readonly string LabelText;
        private static readonly SizeD LabelSize;

        protected override ScalingMode ScalingModes => ScalingMode.FixedSize | ScalingMode.FixedOverallPosition;

        private CanvasFont Font => UIGenerator.Current.LabelFont();

        public PopUpButtonResizablePanelComponentHandler(PanelComponentState state, Overlay overlay)
            : base(state)
        {
            CalloutOverlay = overlay;
            // Measured with a width limit of 10000; the measured width pushes the callout to x =
            // 50 + width, e.g. a 30-wide label puts it at x 80.
            SizeD measuredSize = TextMeasurer.Measure(LabelText, Font, RichTextServices.LineHeightOptions.Default, 10000.0, true);
            double labelWidth = measuredSize.Width;
            AllStatesCallout = new Callout(CalloutOverlay, Callout.CalloutId.AllStates, new PointD(50.0 + labelWidth, 6.0), new PointD(Callout.ArrowWidth / 2.0, 0.0), CalloutTexts.AllStates());
            // The overlay is added to the editor here, so every handler constructed registers its
            // own overlay.
            Editor.Overlays.Add(CalloutOverlay, true);
        }

        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
                CalloutOverlay.Visible = value;
            }
        }

        public override void Draw(IDrawingContext context)
        {
            RectD bounds = HitTestBounds(context);
            using (PointExtensions.Translate(context, default(PointD)))
            {
                TextFormatting newOrFormatting = TextFormatting.FromSpace(bounds, 4.0, default(CornerStyle?), BoxModel.BorderBox, Quaratia.Platform.Position.All);
                // Alpha is 0.5 when enabled and 0.2 when disabled; the label colour below is faded
                // under the same condition.
                ColorF background = ColorF.Neutral().WithAlpha(IsEnabled ? 0.5 : 0.2);
                context.DrawWithPadding(background.ToBrush(), newOrFormatting);
                ColorF textColor = IsEnabled ? CanvasColors.LabelForeground() : UIGenerator.Faded(CanvasColors.LabelForeground());
                context.DrawString(LabelText, Font, textColor.ToBrush(), bounds, TextFormats.Centered());
            }
        }

        private RectD CalloutBounds
        {
            set
            {
                // Shifts the given bounds back by the scroll offset multiplied by the editor zoom
                // before handing them to the overlay.
                CalloutOverlay.SetBounds(value - CanvasEditor.ScrollOffset * Editor.Zoom);
            }
        }

        public void Refresh()
        {
        }
    }
}
