/*
 * Builds a small floating panel with a bold title, a wrapped description and a close button, laid
 * out against a fixed 150 by 65 footprint, and paints its own background and border. The
 * constructor creates the child widgets and a PositionedWidget that places the panel. The fields
 * are internal so the tool model can reach the close button and that positioned widget. Each
 * render relays out the children before drawing, and painting picks the fill color from whether
 * the panel is highlighted.
 */
using System;
using Quaratia.Platform.WindowlessControls;
using Quaratia;
using Quaratia.Math2D;
using Quaratia.Platform;
using Quaratia.RP.Helpers;
using QuaratiaDrawing;
using Quaratia.RP;
using Quaratia.RP.Helpers.Themes;
using PointD = global::Quaratia.Geometry.Vector2D;
using RectangleD = global::Geometry.Rect;
using Label = global::V0H.TextLabel;

namespace MelsaVan
{
    public class ToolboxCoachMark : Panel
    {
        internal readonly PositionedWidget positionedWidget;
        internal readonly Label titleLabel;
        internal readonly Label descriptionLabel;
        internal readonly CloseButton closeButton;
        private static readonly SizeD PANEL_SIZE = new SizeD(150, 65);
        private static readonly SizeD DEFAULT_SIZE = SizeDefaults.Default;

        public ToolboxCoachMark(Controller controller)
        {
            positionedWidget = new PositionedWidget(controller, this);
            positionedWidget.SetSupressWhenContextMenu(false);

            string titleText = Strings.GetString("CoachMark.NewItemsTooltip.tip");
            FontD titleFont = new FontD(FontResources.Instance().SegoeUI(), 9d);
            titleFont.Bold = true;
            Label title = new Label(titleText, titleFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.Location = new PointD(6d, 6d);
            title.Cursor = Cursor.Hand();
            titleLabel = title;

            Label description = new Label(Strings.GetString("CoachMark.NewItemsToolbox.tip"), new FontD(FontResources.Instance().SegoeUI(), 7.5), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The description starts 6 units below the title's bottom edge, which repeats the
            // 6-unit gap the title keeps from the panel's top.
            description.Location = new PointD(6d, titleLabel.Bottom + 6d);
            // Width is 150 - 12 = 138, leaving a 6-unit margin on each side; the 30-unit height
            // holds the wrapped text.
            description.SetBounds(new RectangleD(6d, titleLabel.Bottom + 6d, PANEL_SIZE.Width - 12d, 30d));
            description.Cursor = Cursor.Hand();
            description.VerticalAlignment = AxStringAlignment.Near;
            descriptionLabel = description;

            SizeD closeSize = new SizeD(8d, 8d);
            CloseButton close = new CloseButton();
            // x = 150 - 8 - 7 = 135, so the 8 by 8 button ends 7 units from the right edge,
            // matching its 7-unit top inset.
            close.SetBounds(new RectangleD(PANEL_SIZE.Width - closeSize.Width - 7d, 7d, closeSize));
            close.SetImageType(CustomDrawType.Close);
            close.SetLocked(false);
            close.Cursor = Cursor.Hand();
            closeButton = close;

            AddWidgets(new Widget[]
            {
                titleLabel,
                descriptionLabel,
                closeButton
            });
        }

        protected override void Render(EventArgs e)
        {
            // Relayout runs before the base render so the children are drawn at positions computed
            // for the current bounds.
            Relayout(false, false);
            base.Render(e);
        }

        public override Cursor Cursor
        {
            get
            {
                // The getter ignores any value stored by the setter and always reports the hand
                // cursor, so the whole panel reads as clickable.
                return Cursor.Hand();
            }
            set
            {
                base.Cursor = value;
            }
        }

        public override void OnPaint(PaintEvent e)
        {
            IGraphicContext context = e.GraphicContext();
            PenD pen = new PenD(1d, BoxModel.BorderBox);
            RectangleD bounds = GetBounds();
            pen.SetBorder((Brush)bounds.BorderFill(), 2d, Position.All);
            RGB backgroundColor;
            if (IsHighlighted())
            {
                backgroundColor = CoachMarkStyles.Instance().FloatingToolboxHeaderColor;
            }
            else
            {
                backgroundColor = CoachMarkStyles.Instance().PublishPopupBackgroundColor;
            }
            // The fill is drawn first and the stroke second, so the outline sits on top of the
            // background.
            context.FillWith(new SolidBrushD(backgroundColor), pen);
            context.StrokeWith(new StrokeD(CoachMarkStyles.Instance().CoachMarkBackgroundColor, 1d), pen);
            base.OnPaint(e);
        }
    }
}
