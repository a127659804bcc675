/*
 * A ToolStripProfessionalRenderer that draws menu item text, shortcut text and submenu arrows in
 * the colors of the current theme. Each brush and pen getter reads the theme again through
 * GetColorScheme and passes one theme color to mxjo.VxjY, so drawing uses the theme in effect at
 * paint time. The owner passed to the constructor supplies the main menu bar, used to position
 * text, and the display settings, used to scale arrows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DxLa
{
	public partial class NxLu : ToolStripProfessionalRenderer
	{
		/// <summary>The menu builder whose strips this renderer draws.</summary>
		private readonly HxLG.rxL8 uBWs;

		private static readonly Size RBWv;

		public NxLu(HxLG.rxL8 owner)
		{
			VxDz.txDm.oWct5B();
			// The owner is read during text and arrow painting, so a null owner would throw at the
			// first paint.
			uBWs = owner;
		}

		private static global::Themes.ColorTheme GetColorScheme()
		{
			return norratra.HtN.avcn();
		}

		private Pen GetBorderPen()
		{
			return mxjo.VxjY.PBsv(GetColorScheme().PrimaryBorderColor);
		}

		private Pen GetSeparatorPen()
		{
			return mxjo.VxjY.PBsv(GetColorScheme().PrimaryBorderColor);
		}

		private SolidBrush GetBackgroundBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().PrimaryBackgroundColor);
		}

		private sxLR.dxL6 GetDisplaySettings()
		{
			return uBWs.Dal;
		}

		private SolidBrush GetMenuBackgroundBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().PrimaryBackgroundColor);
		}

		private SolidBrush GetAccentBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().PrimaryUiAccentColor);
		}

		private SolidBrush GetTextBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().PrimaryTextColor);
		}

		private SolidBrush GetMediumTextBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().MediumTextColor);
		}

		private SolidBrush GetDisabledTextBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().DisabledTextColor);
		}

		private SolidBrush GetDisabledShortcutBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().DisabledTextColor);
		}

		private SolidBrush GetAlternateBrush()
		{
			return mxjo.VxjY.nBss(GetColorScheme().uCiP());
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs a)
		{
			// Only the item's font size is used to pick the font; the item's other font settings
			// are ignored.
			Font font = sxLR.dxL6.GetFont(a.Item.Font.Size);
			Graphics graphics = a.Graphics;
			// In drop-downs, text that differs from the item's own Text is treated as shortcut
			// text and drawn right-aligned in a muted or disabled color.
			if (!(a.ToolStrip is MenuStrip) && a.Item.Text != a.Text)
			{
				StringFormat shortcutFormat = new StringFormat();
				shortcutFormat.Alignment = StringAlignment.Far;
				shortcutFormat.LineAlignment = StringAlignment.Center;
				Rectangle contentRectangle = a.Item.ContentRectangle;
				// Keeps 15 px clear at the right edge: a 200 px content area ends the shortcut
				// text at 185 px.
				contentRectangle.Width -= 15;
				SolidBrush shortcutBrush;
				if (!a.Item.Enabled)
				{
					shortcutBrush = GetDisabledShortcutBrush();
				}
				else
				{
					shortcutBrush = GetMediumTextBrush();
				}
				a.Graphics.DrawString(a.Text, font, shortcutBrush, contentRectangle, shortcutFormat);
				return;
			}

			StringFormat stringFormat = new StringFormat();
			// A Right flag is not mapped, so anything not horizontally centred is left-aligned.
			if ((a.TextFormat & TextFormatFlags.HorizontalCenter) != 0)
			{
				stringFormat.Alignment = StringAlignment.Center;
			}
			else
			{
				stringFormat.Alignment = StringAlignment.Near;
			}
			if ((a.TextFormat & TextFormatFlags.VerticalCenter) != 0)
			{
				stringFormat.LineAlignment = StringAlignment.Center;
			}
			else if ((a.TextFormat & TextFormatFlags.Bottom) != 0)
			{
				stringFormat.LineAlignment = StringAlignment.Far;
			}
			else
			{
				stringFormat.LineAlignment = StringAlignment.Near;
			}
			stringFormat.Trimming = StringTrimming.EllipsisCharacter;

			SolidBrush solidBrush;
			if (a.Item.Enabled)
			{
				solidBrush = GetTextBrush();
			}
			else
			{
				solidBrush = GetDisabledTextBrush();
			}

			if ((a.TextFormat & TextFormatFlags.HidePrefix) != 0)
			{
				stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
			}
			else
			{
				stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			}

			Rectangle textRectangle = a.TextRectangle;
			// Items outside the main menu bar move down 5 px and lose 2 px of height: Y 0 and
			// height 20 become Y 5 and height 18.
			if (a.Item.GetCurrentParent() != uBWs.MainMenuBar)
			{
				textRectangle.Y += 5;
				textRectangle.Height -= 2;
			}
			graphics.DrawString(a.Text, font, solidBrush, textRectangle, stringFormat);
		}

		protected override void OnRenderArrow(ToolStripArrowRenderEventArgs a)
		{
			Graphics graphics = a.Graphics;
			Rectangle rectangle = a.ArrowRectangle;
			// The arrow is 5 by 7 px scaled by ContentScale and rounded up, so a scale of 1.5
			// gives 8 by 11.
			rectangle.Width = (int)Math.Ceiling(5.0 * GetDisplaySettings().ContentScale);
			rectangle.Height = (int)Math.Ceiling(7.0 * GetDisplaySettings().ContentScale);
			// Centres the arrow within the arrow rectangle's height, measured from 0, then shifts
			// it 2 px down: height 20 with arrow height 7 gives 10 - 3 + 2 = 9.
			rectangle.Y = a.ArrowRectangle.Height / 2 - rectangle.Height / 2 + 2;
			Point point = new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
			// A right-pointing triangle: a vertical left edge with its tip at the middle of the
			// right edge.
			Point[] pts = new Point[3]
			{
				new Point(rectangle.X, rectangle.Y),
				new Point(rectangle.X, rectangle.Bottom),
				new Point(rectangle.Right, point.Y)
			};
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddLines(pts);
			graphicsPath.CloseFigure();
			Color color;
			if (a.Item.Enabled)
			{
				color = GetTextBrush().Color;
			}
			else
			{
				color = GetDisabledTextBrush().Color;
			}
			// Alpha 150 of 255 softens the arrow against the menu background.
			color = Color.FromArgb(150, color);
			graphics.FillPath(new SolidBrush(color), graphicsPath);
		}

		private void DrawVerticalLine(Graphics graphics, int centerPoint, int lineH)
		{
			Point a = new Point(centerPoint, 0);
			Point b = new Point(centerPoint, lineH);
			graphics.DrawLine(GetSeparatorPen(), a, b);
		}

		private void DrawItemBackground(Graphics graphics, ToolStripItem item, Rectangle source, bool topLevel)
		{
		}

		/// <summary>
		/// Gives every non-transparent pixel the same alpha and leaves fully transparent pixels at
		/// 0; the image must be a Bitmap or the cast throws.
		/// </summary>
		private static void SetImageAlpha(object image, byte alpha)
		{
			for (int x = 0; x < ((Image)image).Width; x++)
			{
				for (int y = 0; y < ((Image)image).Height; y++)
				{
					Color pixel = ((Bitmap)image).GetPixel(x, y);
					((Bitmap)image).SetPixel(x, y, Color.FromArgb((pixel.A != 0) ? alpha : 0, pixel.R, pixel.G, pixel.B));
				}
			}
		}

		static NxLu()
		{
			VxDz.txDm.oWct5B();
			// A 16 by 16 size kept for the lifetime of the type.
			RBWv = new Size(16, 16);
		}
	}
}
