/*
 * Paints menus and tool strips in the current theme's colors by overriding the professional
 * renderer's drawing hooks. Each hook gets its colors from the Get helpers, which read the theme
 * again on every call, so a changed theme shows on the next paint. Sizes are multiplied by the
 * host display's content scale through ScaleValue. Drop-down strips get a left margin column that
 * is filled, edged with a vertical line, and used to place item text, separators and check marks,
 * while MenuStrip bars skip the margin.
 */
using System.Drawing;


namespace BqyK
{
    public class Lqyu : System.Windows.Forms.ToolStripProfessionalRenderer
    {
        private static readonly System.Drawing.Size ImageSize;

        /// <summary>
        /// Unscaled width of the left margin column of drop-down strips; every use in this class
        /// passes it through ScaleValue first.
        /// </summary>
        private static readonly int MarginWidth;

        /// <summary>
        /// Supplies the display whose scale and DPI size the drawing, and a strip that
        /// OnRenderItemText compares against an item's parent.
        /// </summary>
        private zq1F.Eq1L host;

        [System.Runtime.CompilerServices.SpecialName]
        private static OUrW.oUr0 GetTheme()
        {
            // The theme is not cached here, so every brush or pen built below reflects the theme
            // current at the moment of painting.
            return gUig.yUir.zUBD();
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.Pen GetBorderPen()
        {
            // Border and separator pens both come from PrimaryBorderColor, so separators and
            // margin lines match the border color.
            return oqVl.KqVK.UqVP(GetTheme().PrimaryBorderColor);
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.Pen GetSeparatorPen()
        {
            return oqVl.KqVK.UqVP(GetTheme().PrimaryBorderColor);
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetBackgroundBrush()
        {
            // A new SolidBrush is built on every call.
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().PrimaryBackgroundColor));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private TqOI.DqOV GetDisplay()
        {
            return this.host.pq1p();
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetToolStripBackgroundBrush()
        {
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().PrimaryBackgroundColor));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetAccentBrush()
        {
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().PrimaryUiAccentColor));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetTextBrush()
        {
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().PrimaryTextColor));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetMediumTextBrush()
        {
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().MediumTextColor));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetDisabledTextBrush()
        {
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().DisabledTextColor));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetDisabledShortcutBrush()
        {
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().DisabledTextColor));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private System.Drawing.SolidBrush GetMarginBrush()
        {
            return new System.Drawing.SolidBrush(oqVl.KqVK.RqV5(GetTheme().RL4w()));
        }
        
        /// <summary>
        /// Rounds up, so a positive value never shrinks: 24 at scale 1.5 gives ceil(36.0) = 36, and
        /// 5 at scale 1.25 gives ceil(6.25) = 7.
        /// </summary>
        private int ScaleValue(int value)
        {
            return (int)System.Math.Ceiling(value * GetDisplay().ContentScale);
        }
        
        protected override void OnRenderItemText(System.Windows.Forms.ToolStripItemTextRenderEventArgs e)
        {
            System.Drawing.Font font = e.Item.Font;
            System.Drawing.Graphics graphics = e.Graphics;
            // On a drop-down, text that differs from the item's own Text is treated as the
            // shortcut label, which is drawn right-aligned in the medium or disabled color instead
            // of the normal label path.
            if (!(e.ToolStrip is System.Windows.Forms.MenuStrip) && e.Item.Text != e.Text)
            {
                System.Drawing.StringFormat shortcutFormat = new System.Drawing.StringFormat();
                shortcutFormat.Alignment = System.Drawing.StringAlignment.Far;
                shortcutFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                System.Drawing.Rectangle shortcutBounds = e.Item.ContentRectangle;
                // Pulls the right edge in by 15 unscaled pixels so the right-aligned shortcut
                // stops short of the item's right side.
                shortcutBounds.Width = shortcutBounds.Width - 15;
                System.Drawing.SolidBrush shortcutBrush = e.Item.Enabled ? GetMediumTextBrush() : GetDisabledShortcutBrush();
                graphics.DrawString(e.Text, font, shortcutBrush, shortcutBounds, shortcutFormat);
                return;
            }

            System.Drawing.StringFormat format = new System.Drawing.StringFormat();
            format.Alignment = (e.TextFormat & System.Windows.Forms.TextFormatFlags.HorizontalCenter) != 0
                ? System.Drawing.StringAlignment.Center
                : System.Drawing.StringAlignment.Near;
            format.LineAlignment = System.Drawing.StringAlignment.Center;
            format.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            System.Drawing.SolidBrush brush = e.Item.Enabled ? GetTextBrush() : GetDisabledTextBrush();
            // The mnemonic marked with an ampersand is underlined unless the caller passed
            // HidePrefix.
            format.HotkeyPrefix = (e.TextFormat & System.Windows.Forms.TextFormatFlags.HidePrefix) == 0
                ? System.Drawing.Text.HotkeyPrefix.Show
                : System.Drawing.Text.HotkeyPrefix.Hide;
            System.Drawing.Rectangle bounds = e.Item.ContentRectangle;
            // Items whose parent is not the host's strip have their text start just past the
            // scaled margin plus 2; with MarginWidth 24 at scale 1.25, X becomes ceil(32.5) = 33,
            // and the width is left unchanged.
            if ((object)e.Item.GetCurrentParent() != (object)host.uqUr())
            {
                bounds.X = ScaleValue(MarginWidth + 2);
            }
            graphics.DrawString(e.Text, font, brush, bounds, format);
        }
        
        protected override void OnRenderArrow(System.Windows.Forms.ToolStripArrowRenderEventArgs e)
        {
            System.Drawing.Rectangle itemBounds = e.Item.ContentRectangle;
            System.Drawing.Graphics graphics = e.Graphics;
            System.Drawing.Rectangle arrow = e.ArrowRectangle;
            // The arrow is a 5 by 7 box before scaling; only its X is kept from the supplied
            // rectangle.
            arrow.Width = ScaleValue(5);
            arrow.Height = ScaleValue(7);
            // Centers vertically using the content height from a top of zero, not offset by the
            // content rectangle's Y.
            arrow.Y = (itemBounds.Height - arrow.Height) / 2;
            System.Drawing.Point center = new System.Drawing.Point(arrow.X + arrow.Width / 2, arrow.Y + arrow.Height / 2);
            // Three points form a triangle pointing right: top-left, bottom-left, and the right
            // edge at mid-height.
            System.Drawing.Point[] points = new System.Drawing.Point[]
            {
                new System.Drawing.Point(arrow.X, arrow.Y),
                new System.Drawing.Point(arrow.X, arrow.Bottom),
                new System.Drawing.Point(arrow.Right, center.Y)
            };
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddLines(points);
            path.CloseFigure();
            System.Drawing.Color color = e.Item.Enabled ? GetTextBrush().Color : GetDisabledTextBrush().Color;
            // Alpha 150 of 255 softens the arrow against the background.
            color = System.Drawing.Color.FromArgb(150, color);
            graphics.FillPath(new System.Drawing.SolidBrush(color), path);
        }
        
        protected override void OnRenderMenuItemBackground(System.Windows.Forms.ToolStripItemRenderEventArgs e)
        {
            // The base highlight is drawn first so the margin line ends up on top of it.
            base.OnRenderMenuItemBackground(e);
            if (e.ToolStrip is System.Windows.Forms.MenuStrip)
            {
                return;
            }
            int margin = ScaleValue(MarginWidth);
            DrawMarginLine(e.Graphics, margin, e.Item.Height);
        }
        
        protected override void OnRenderSeparator(System.Windows.Forms.ToolStripSeparatorRenderEventArgs e)
        {
            int middle = e.Item.Height / 2;
            // Converts the strip-level margin to the item's own coordinates by subtracting the
            // item's X.
            int margin = ScaleValue(MarginWidth) - e.Item.Bounds.X;
            System.Drawing.PointF start = new System.Drawing.PointF(margin, middle);
            System.Drawing.PointF end = new System.Drawing.PointF(e.Item.Width, middle);
            e.Graphics.DrawLine(GetSeparatorPen(), start, end);
            // The vertical stroke at the margin runs past the content rectangle by this amount
            // above and below; at scale 1.25 that is ceil(7.5) = 8.
            int overhang = ScaleValue(6);
            System.Drawing.Rectangle content = e.Item.ContentRectangle;
            e.Graphics.DrawLine(GetSeparatorPen(),
                new System.Drawing.PointF(margin, content.Top - overhang),
                new System.Drawing.PointF(margin, content.Bottom + overhang));
        }
        
        protected override void OnRenderToolStripBackground(System.Windows.Forms.ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBackground(e);
            // Covers the whole display rectangle first; MenuStrip bars stop here with no margin
            // column.
            e.Graphics.FillRectangle(GetToolStripBackgroundBrush(), e.ToolStrip.DisplayRectangle);
            if (e.ToolStrip is System.Windows.Forms.MenuStrip)
            {
                return;
            }
            System.Drawing.Rectangle affectedBounds = e.AffectedBounds;
            int margin = ScaleValue(MarginWidth);
            // The margin brush is painted after the background so the column stays visible over
            // it.
            e.Graphics.FillRectangle(GetBackgroundBrush(), affectedBounds);
            affectedBounds.Width = margin;
            e.Graphics.FillRectangle(GetMarginBrush(), affectedBounds);
        }
        
        protected override void OnRenderItemCheck(System.Windows.Forms.ToolStripItemImageRenderEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            System.Drawing.Rectangle r = e.Item.ContentRectangle;
            // The check size grows at 40% of the DPI increase: at 96 DPI scale is 1.0 and size 16;
            // at 144 DPI offset is 19.2, scale 1.2 and size ceil(19.2) = 20.
            double dpiOffset = (GetDisplay().CqOd() - 96) * 0.4;
            double scale = (96.0 + dpiOffset) / 96.0;
            int size = (int)System.Math.Ceiling(16.0 * scale);
            // Centers the check box horizontally inside the scaled margin column and vertically
            // inside the item's content rectangle.
            r.X = (ScaleValue(MarginWidth) - size) / 2;
            r.Y += (r.Height - size) / 2;
            r.Width = (int)System.Math.Ceiling(16.0 * scale);
            r.Height = (int)System.Math.Ceiling(16.0 * scale);
            // At 96 DPI offset is 2 and inset is 2 * ceil(1.5) = 4, so the tick runs from left+4
            // just above center, down to center-x at bottom-6, and up to right-4 at top+2.
            double offset = 2.0 / scale;
            double inset = offset * System.Math.Ceiling(1.5 * scale);
            System.Drawing.Color color = e.Item.Enabled ? GetTextBrush().Color : GetDisabledTextBrush().Color;
            System.Drawing.Pen pen = new System.Drawing.Pen(color, 2f);
            System.Drawing.Point point = new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            // Casting to int truncates the fractional offsets, so at non-integer scales points can
            // sit up to one pixel short.
            System.Drawing.Point[] points = new System.Drawing.Point[]
            {
                new System.Drawing.Point((int)(r.X + inset), (int)(point.Y - offset)),
                new System.Drawing.Point(point.X, (int)(r.Bottom - inset - offset)),
                new System.Drawing.Point((int)(r.Right - inset), (int)(r.Y + offset))
            };
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.DrawLines(pen, points);
        }
        
        private void DrawMarginLine(System.Drawing.Graphics graphics, int x, int height)
        {
            // The line spans from the top of the Graphics to the given height at a fixed X.
            System.Drawing.Point top = new System.Drawing.Point(x, 0);
            System.Drawing.Point bottom = new System.Drawing.Point(x, height);
            graphics.DrawLine(GetSeparatorPen(), top, bottom);
        }

        /// <summary>
        /// Gives every visible pixel the given alpha while pixels with zero alpha stay fully
        /// transparent; the image must be a Bitmap or the cast throws, and cost grows with the
        /// pixel count since each pixel is read and written separately.
        /// </summary>
        private static void SetOpacity(object image, byte alpha)
        {
            for (int x = 0; x < ((System.Drawing.Image)image).Width; x++)
            {
                for (int y = 0; y < ((System.Drawing.Image)image).Height; y++)
                {
                    System.Drawing.Color color = ((System.Drawing.Bitmap)image).GetPixel(x, y);
                    int newAlpha = color.A == 0 ? 0 : alpha;
                    ((System.Drawing.Bitmap)image).SetPixel(x, y, System.Drawing.Color.FromArgb(newAlpha, color.R, color.G, color.B));
                }
            }
        }
    }
}
