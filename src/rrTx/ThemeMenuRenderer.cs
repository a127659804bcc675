/*
 * Paints WinForms menus and drop-downs in the current theme by overriding the professional
 * renderer's text, arrow, background and check steps. Pens and brushes are fetched from the theme
 * each time something is drawn. Arrow and check mark sizes scale with the ContentScale of the main
 * form, which is reached through the context passed to the constructor. Text placement and the
 * extra vertical border line differ between the top-level MenuStrip and drop-downs.
 */
using drv9;
using HrT4;
using KrTS;
using Theme = global::Quaratia.RP.Core.Theme;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace rrTx
{
    public partial class ThemeMenuRenderer : ToolStripProfessionalRenderer
    {
        private static readonly Size DefaultImageSize = new Size(16, 16);

        /// <summary>
        /// Scaling and the main-menu check read from this field. A null context makes those calls fail.
        /// </summary>
        private wrTn context;

        public ThemeMenuRenderer(wrTn context)
        {
            Lraj.eraw.uYtZJ6();
            this.context = context;
        }

        private static Theme Theme()
        {
            return hOX.TOf.Uqam();
        }

        /// <summary>
        /// BorderPen and OutlinePen both resolve to PrimaryBorderColor.
        /// </summary>
        private Pen BorderPen()
        {
            return YrvR.GetDrawingPen(Theme().PrimaryBorderColor);
        }

        private Pen OutlinePen()
        {
            return YrvR.GetDrawingPen(Theme().PrimaryBorderColor);
        }
               
        private SolidBrush BackgroundBrush()
        {
            return YrvR.GetDrawingBrush(Theme().PrimaryBackgroundColor);
        }

        /// <summary>
        /// Its ContentScale sizes the submenu arrow and the check mark.
        /// </summary>
        private frTE Scaling()
        {
            return context.MainForm;
        }

        private SolidBrush MenuBackgroundBrush()
        {
            return YrvR.GetDrawingBrush(Theme().PrimaryBackgroundColor);
        }

        private SolidBrush AccentBrush()
        {
            return YrvR.GetDrawingBrush(Theme().PrimaryUiAccentColor);
        }

        private SolidBrush TextBrush()
        {
            return YrvR.GetDrawingBrush(Theme().PrimaryTextColor);
        }

        private SolidBrush MediumTextBrush()
        {
            return YrvR.GetDrawingBrush(Theme().MediumTextColor);
        }

        private SolidBrush DisabledTextBrush()
        {
            return YrvR.GetDrawingBrush(Theme().DisabledTextColor);
        }

        private SolidBrush MenuDisabledTextBrush()
        {
            return YrvR.GetDrawingBrush(Theme().DisabledTextColor);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs arg)
        {
            // Text is drawn with a font built from the item's font size, not with the item's Font
            // object itself.
            Font calculatedFont = frTE.xInN(arg.Item.Font.Size);            

            Graphics graphics = arg.Graphics;

            // Inside drop-downs, text that differs from the item's own Text is secondary text. It
            // is drawn right-aligned and vertically centred in the medium text colour, and the
            // method returns early.
            if (!(arg.ToolStrip is MenuStrip) && arg.Item.Text != arg.Text)
            {
                Rectangle contentBounds = arg.Item.ContentRectangle;
                // The right-aligned text stops 15 px short of the right edge. For example, a
                // content width of 200 ends the text at X + 185.
                contentBounds.Width -= 15;

                var stringFormat = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
                graphics.DrawString(arg.Text, calculatedFont, arg.Item.Enabled ? MediumTextBrush() : MenuDisabledTextBrush(), contentBounds, stringFormat);
                return;
            }

            StringFormat textFormat = new StringFormat();
            // Only HorizontalCenter maps to Center, and any other horizontal flag gives Near.
            // Vertically, VerticalCenter gives Center, Bottom gives Far, and anything else gives
            // Near.
            textFormat.Alignment = (arg.TextFormat & TextFormatFlags.HorizontalCenter) > 0 ? StringAlignment.Center : StringAlignment.Near;
            textFormat.LineAlignment = (arg.TextFormat & TextFormatFlags.VerticalCenter) > 0 ? StringAlignment.Center : ((arg.TextFormat & TextFormatFlags.Bottom) > 0 ? StringAlignment.Far : StringAlignment.Near);
            textFormat.Trimming = StringTrimming.EllipsisCharacter;

            SolidBrush textBrush = arg.Item.Enabled ? TextBrush() : DisabledTextBrush();

            // Without HidePrefix, an ampersand in the text shows as an underlined mnemonic.
            textFormat.HotkeyPrefix = (arg.TextFormat & TextFormatFlags.HidePrefix) > 0 ? HotkeyPrefix.Hide : HotkeyPrefix.Show;

            Rectangle bounds = arg.TextRectangle;

            // Items outside the strip returned by context.MainMenu are shifted down 3 px.
            if ((object)arg.Item.GetCurrentParent() != context.MainMenu)
            {
                bounds.Y += 3;
            }

            graphics.DrawString(arg.Text, calculatedFont, textBrush, bounds, textFormat);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs arg)
        {
            Graphics graphics = arg.Graphics;
            Rectangle arrowBounds = arg.ArrowRectangle;
            // The arrow is 5 by 7 px at scale 1, scaled and rounded up. At ContentScale 1.5 it is
            // 8 by 11.
            arrowBounds.Width = (int)Math.Ceiling(5d * Scaling().ContentScale);
            arrowBounds.Height = (int)Math.Ceiling(7d * Scaling().ContentScale);
            // The arrow is centred against the rectangle's height measured from 0 rather than from
            // its Y, then moved down 2 px. For a height of 22 and an arrow height of 7: 11 - 3 + 2
            // = 10.
            arrowBounds.Y = arg.ArrowRectangle.Height / 2 - arrowBounds.Height / 2 + 2;

            Point center = new Point(arrowBounds.X + arrowBounds.Width / 2, arrowBounds.Y + arrowBounds.Height / 2);
            // The triangle points right. Its two left corners sit on the left edge, and its tip is
            // at the right edge, vertically centred.
            Point[] points = new Point[]
            {
                new Point(arrowBounds.X, arrowBounds.Y),
                new Point(arrowBounds.X, arrowBounds.Bottom),
                new Point(arrowBounds.Right, center.Y)
            };

            graphics.SmoothingMode = SmoothingMode.HighQuality;

            GraphicsPath path = new GraphicsPath();
            path.AddLines(points);
            path.CloseFigure();

            Color color = arg.Item.Enabled ? TextBrush().Color : DisabledTextBrush().Color;
            // Alpha 150 of 255 softens the arrow against the background.
            color = Color.FromArgb(150, color);

            graphics.FillPath(new SolidBrush(color), path);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs arg)
        {
            // The base background is painted first, and the divider line is drawn over it.
            base.OnRenderMenuItemBackground(arg);

            if (!(arg.ToolStrip is MenuStrip))
            {
                // Drop-down items get a vertical line at x = 1 from the top down to two pixels
                // above the item's bottom.
                RIqb(arg.Graphics, 1, arg.Item.Height - 2, BorderPen());
                vIqN(arg.Graphics, arg.Item, arg.Item.ContentRectangle, !arg.Item.Enabled);
            }
        }

        private void RIqb(Graphics graphics, int centerPoint, int lineH, Pen pen)
        {
            graphics.DrawLine(pen, new Point(centerPoint, 0), new Point(centerPoint, lineH));
        }

        /// <summary>
        /// Draws nothing over the base background, like build A's twin (DxLa.NxLu.DrawItemBackground).
        /// </summary>
        private void vIqN(Graphics graphics, ToolStripItem item, Rectangle source, bool disabled)
        {
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs arg)
        {
            Graphics graphics = arg.Graphics;
            Rectangle imageBounds = arg.ImageRectangle;
            // The check mark is moved 2 px right inside the image rectangle.
            imageBounds.X += 2;

            // At scale 1, offset is 2 and inset is 2 × ceil(1.5) = 4. At scale 2, offset is 1 and
            // inset is 1 × 3 = 3.
            double offset = 2d / Scaling().ContentScale;
            double inset = offset * Math.Ceiling(1.5 * Scaling().ContentScale);

            // The pen width stays at 2 whatever the scale.
            Pen pen = new Pen(arg.Item.Enabled ? TextBrush().Color : DisabledTextBrush().Color, 2f);

            Point center = new Point(imageBounds.X + imageBounds.Width / 2, imageBounds.Y + imageBounds.Height / 2);
            // The three points trace a check mark: from the left middle down to the bottom centre,
            // then up to the top right.
            Point[] points = new Point[]
            {
                new Point((int)(imageBounds.X + inset), (int)(center.Y - offset)),
                new Point(center.X, (int)(imageBounds.Bottom - inset - offset)),
                new Point((int)(imageBounds.Right - inset), (int)(imageBounds.Y + offset))
            };

            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.DrawLines(pen, points);
        }

        /// <summary>
        /// Each pixel with nonzero alpha gets the given alpha, and fully transparent pixels stay at
        /// 0. With alpha 128, pixels of alpha 255 or 40 both become 128. The image must be a
        /// Bitmap, or the cast throws.
        /// </summary>
        private static void SetOpacity(object image, byte alpha)
        {
            for (int x = 0; x < ((Image)image).Width; x++)
            {
                for (int y = 0; y < ((Image)image).Height; y++)
                {
                    Color pixel = ((Bitmap)image).GetPixel(x, y);
                    ((Bitmap)image).SetPixel(x, y, Color.FromArgb(pixel.A == 0 ? 0 : alpha, pixel.R, pixel.G, pixel.B));
                }
            }
        }
    }
}
