/*
 * Implements a dialog form that paints its own frame: a title bar with a logo, caption text and an
 * X close button, plus a thin border. Create builds the form from a TNOc.DialogControl, stores it
 * and calls Init, which adds the logo and close-button controls, subscribes to theme and title
 * changes and lays them out. WndProc and HitTest map pointer positions in the frame band returned
 * by bVo7 to hit-test codes taken from the zqAj table. The static brushes are rebuilt by every
 * Init and theme change, so all instances share them. PushDialogSize and PopDialogSize save and
 * restore size limits on a stack, in unscaled units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using User32 = Quaratia.Win32Wrapper.User32;

namespace XVoj
{
	public class JVoT : TqOI.DqOV
	{
		/// <summary>
		/// Built once for the type and handed out by EVoK; the vertical and horizontal redraw
		/// styles make the whole window repaint when its size changes.
		/// </summary>
		private static readonly MLFK.ULFu windowClass = MLFK.ULFu.Create(lLQ0.ELQe.ULf1(216756), User32.WindowClassStyles.CS_VREDRAW | User32.WindowClassStyles.CS_HREDRAW, null, null, IntPtr.Zero, null, null);

		private Panel closeButtonPanel = null;

		private PictureBox closeButton = null;

		private PictureBox logoBox = null;

		/// <summary>
		/// The picture box under the pointer, or null; only the close button sets it, through
		/// BoxMouseEnter.
		/// </summary>
		private PictureBox hoveredBox = null;

		/// <summary>
		/// Static, so a CreateBrushes call on any instance replaces the brushes that every open
		/// instance paints with.
		/// </summary>
		private static SolidBrush titleBarBrush = null;

		private static SolidBrush closeHoverBrush = null;

		private static Pen closeGlyphPen = null;

		private static SolidBrush titleTextBrush = null;

		private static SolidBrush borderBrush = null;

		private TNOc.DialogControl dialogInfo;

		/// <summary>
		/// Holds the result of WLwH from dVov until OnShown consumes it once and resets it to null.
		/// </summary>
		private bool? ownerDisabled = null;

		/// <summary>
		/// Each entry holds the current size and the aqOC and nqOP values, all divided by
		/// ContentScale, so that PopDialogSize can rescale them if the DPI has changed since the
		/// push.
		/// </summary>
		private readonly Stack<(global::Geometry.Size2D, global::Geometry.Size2D, global::Geometry.Size2D)> dialogSizes = new Stack<(global::Geometry.Size2D, global::Geometry.Size2D, global::Geometry.Size2D)>();

		/// <summary>
		/// Sizes are given in unscaled pixels and truncated after scaling; at ContentScale 1.5 the
		/// border is 7, the title bar 45 and the glyph 15.
		/// </summary>
		private int BorderWidth()
		{
			return (int)(5.0 * ContentScale);
		}

		private int TitleBarHeight()
		{
			return (int)(30.0 * ContentScale);
		}

		public static MLFK.ULFu EVoK()
		{
			return windowClass;
		}

		public static JVoT Create(object info, bool fixedSize = false)
		{
			// The caller must pass a TNOc.DialogControl, since info is cast to it without a check.
			JVoT result = new JVoT
			{
				Text = ((TNOc.DialogControl)info).Title,
				FormBorderStyle = ((!fixedSize) ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle),
				MinimizeBox = false,
				MaximizeBox = false,
				ShowInTaskbar = false,
				ShowIcon = false
			};
			// This must be set before Init runs, because Init subscribes to
			// dialogInfo.TitleChanged.
			result.dialogInfo = (TNOc.DialogControl)info;
			global::Geometry.Size2D size = ((TNOc.DialogControl)info).InitialSize * result.ContentScale;
			result.Size = oqVl.KqVK.cqVk(size);
			result.Init(false, size);
			((TNOc.DialogControl)info).SizeHost = result;
			return result;
		}

		private void OnDialogTitleChanged(object a, EventArgs b)
		{
			Text = dialogInfo.Title;
		}

		private int GlyphSize()
		{
			return (int)(10.0 * ContentScale);
		}

		private void LayoutCloseButton()
		{
			if (closeButton == null)
			{
				return;
			}
			// The button is a square one pixel shorter than the title bar. At scale 1.0 it is 29
			// by 29, and the panel sits at Top 1 with Left equal to Width minus 30, leaving a
			// one-pixel gap on the right.
			int num = TitleBarHeight() - 1;
			Size size = new Size(num, num);
			closeButton.Size = size;
			closeButtonPanel.Size = size;
			closeButton.Left = 0;
			closeButtonPanel.Left = Width - closeButtonPanel.Width - 1;
		}

		public override void Init(bool a, global::Geometry.Size2D? b = default(global::Geometry.Size2D?))
		{
			base.Init(a, b);
			// Paired with OnClosed, which passes the same handler to eUGl.
			gUig.yUir.Current.FUGK(new EventHandler(OnThemeChanged));
			Content.wLVU = new UVmF.hVmL(this);
			logoBox = new PictureBox
			{
				BackColor = TitleBarColor(),
				ForeColor = TitleBarColor()
			};
			logoBox.Paint += new PaintEventHandler(PaintLogo);
			Controls.Add(logoBox);
			closeButtonPanel = new Panel
			{
				Anchor = (AnchorStyles.Top | AnchorStyles.Right),
				Top = 1
			};
			closeButton = new PictureBox
			{
				Top = 0
			};
			closeButton.Paint += new PaintEventHandler(PaintCloseButton);
			closeButton.Click += new EventHandler(CloseButtonClick);
			closeButton.MouseEnter += new EventHandler(BoxMouseEnter);
			closeButton.MouseLeave += new EventHandler(BoxMouseLeave);
			dialogInfo.TitleChanged += new EventHandler(OnDialogTitleChanged);
			closeButtonPanel.Controls.Add(closeButton);
			Controls.Add(closeButtonPanel);
			// Brushes must exist before UpdateLayout runs, because layout can trigger painting
			// with titleBarBrush.
			CreateBrushes();
			UpdateLayout();
		}

		private void OnThemeChanged(object a, EventArgs b)
		{
			CreateBrushes();
			UpdateLogo();
			closeButton.Invalidate();
			Invalidate();
		}

		private void PaintCloseButton(object a, PaintEventArgs b)
		{
			Graphics graphics = b.Graphics;
			PictureBox pictureBox = (PictureBox)a;
			bool hovered = IsHovered(pictureBox);
			graphics.FillRectangle(hovered ? closeHoverBrush : titleBarBrush, b.ClipRectangle);
			Pen pen = hovered ? Pens.White : closeGlyphPen;
			// Centres a GlyphSize square in the box and draws its two diagonals as an X. For a
			// 29-pixel box at scale 1.0 the corners are (9,9) and (19,19).
			Point topLeft = new Point((pictureBox.Width - GlyphSize()) / 2, (pictureBox.Height - GlyphSize()) / 2);
			Point bottomRight = new Point(topLeft.X + GlyphSize(), topLeft.Y + GlyphSize());
			Point topRight = new Point(bottomRight.X, topLeft.Y);
			Point bottomLeft = new Point(topLeft.X, bottomRight.Y);
			graphics.DrawLine(pen, topLeft, bottomRight);
			graphics.DrawLine(pen, bottomLeft, topRight);
		}

		private void PaintLogo(object a, PaintEventArgs b)
		{
			PictureBox pictureBox = (PictureBox)a;
			b.Graphics.FillRectangle(titleBarBrush, b.ClipRectangle);
			// When hovered, the BackgroundImage is drawn instead of Image. Either way it is
			// centred in the box.
			System.Drawing.Image image = (IsHovered(pictureBox) ? pictureBox.BackgroundImage : pictureBox.Image);
			Point location = new Point((pictureBox.Width - image.Width) / 2, (pictureBox.Height - image.Height) / 2);
			b.Graphics.DrawImage(image, location);
		}

		private void CloseButtonClick(object a, EventArgs b)
		{
			hLHR.dLHC.VLbS(base.Handle, 16u, IntPtr.Zero, IntPtr.Zero);
		}

		private void BoxMouseEnter(object a, EventArgs b)
		{
			hoveredBox = (PictureBox)a;
			hoveredBox.Invalidate();
		}

		/// <summary>
		/// Repaints both the previously hovered box and the sender, so neither keeps its hover
		/// look, then clears the hover state.
		/// </summary>
		private void BoxMouseLeave(object a, EventArgs b)
		{
			if (hoveredBox != null)
			{
				hoveredBox.Invalidate();
			}
			((PictureBox)a).Invalidate();
			hoveredBox = null;
		}

		private bool IsHovered(PictureBox a)
		{
			return hoveredBox == a;
		}

		/// <summary>
		/// Shrinks the base rectangle by one pixel on the left, right and bottom, and by the title
		/// bar at the top. At scale 1.0, a base of (0,0,400,300) becomes (1,30,398,269).
		/// </summary>
		public override global::Geometry.Rect ContentRect
		{
			get
			{
				global::Geometry.Rect rect = base.ContentRect;
				return new global::Geometry.Rect(rect.X + 1.0, rect.Top + TitleBarHeight(), rect.Width - 2.0, rect.Height - TitleBarHeight() - 1.0);
			}
		}

		/// <summary>
		/// Points outside the frame band are client area. Otherwise a row (0 top border, 1 title
		/// bar, 2 middle, 3 bottom border) and a column (0 left, 1 middle, 2 right) select an entry
		/// of zqAj. The top border is tested before the title bar, so at scale 1.0 a point 3 pixels
		/// below the top and 100 to the right of the left edge gives row 0, column 1.
		/// </summary>
		private User32.HitTestResult HitTest(nint a)
		{
			ELmT.xLmH.xLmm(a, out int y, out int x);
			if (!bVo7().IsVisible(x, y))
			{
				return User32.HitTestResult.HTCLIENT;
			}
			hLHR.dLHC.GLjD(base.Handle, out gLh9.lLhs rect);
			int row = 2;
			int column = 1;
			if (y <= rect.wLhX + BorderWidth())
			{
				row = 0;
			}
			else if (y <= rect.wLhX + TitleBarHeight())
			{
				row = 1;
			}
			else if (y >= rect.NLhS - BorderWidth())
			{
				row = 3;
			}
			if (x <= rect.iLhW + BorderWidth())
			{
				column = 0;
			}
			else if (x >= rect.aLhZ - BorderWidth())
			{
				column = 2;
			}
			return zqAj[row][column];
		}

		protected override void WndProc(ref Message a)
		{
			User32.WM msg = (User32.WM)a.Msg;
			if (msg <= User32.WM.ERASEBKGND)
			{
				if (msg == User32.WM.CREATE)
				{
					// Runs before base processing of the create message, so the frame is refreshed
					// with the window's current rectangle.
					RefreshFrame();
					wLmq.KLmM margins = new wLmq.KLmM(-1, -1, -1, -1);
					QLmV.zLmc.YLmU(base.Handle, ref margins);
				}
				else if (msg == User32.WM.ERASEBKGND)
				{
					// A result of 1 with no base call stops the default background erase; OnPaint
					// covers the frame area itself.
					a.Result = new IntPtr(1);
					return;
				}
				base.WndProc(ref a);
				return;
			}
			switch (msg)
			{
			case User32.WM.NCCALCSIZE:
				// Returning without base processing when WParam is non-zero keeps the system from
				// carving out a non-client frame. The client area then spans the whole window,
				// which is why ContentRect and OnPaint account for the title bar and border.
				if (a.WParam != IntPtr.Zero)
				{
					return;
				}
				break;
			case User32.WM.NCHITTEST:
			{
				// iLmO is given the first chance to answer. Only when it declines does the frame's
				// own hit test run, and HTNOWHERE falls through to base processing.
				if (QLmV.zLmc.iLmO(base.Handle, (uint)a.Msg, a.WParam, a.LParam, out nint result))
				{
					a.Result = result;
					return;
				}
				User32.HitTestResult hitTestResult = HitTest(a.LParam);
				if (hitTestResult != User32.HitTestResult.HTNOWHERE)
				{
					a.Result = (IntPtr)(int)hitTestResult;
					return;
				}
				break;
			}
			case User32.WM.NCPAINT:
				// While that flag is set, non-client painting is skipped entirely.
				if (sqIA.UqIO.AqIw)
				{
					return;
				}
				break;
			case User32.WM.DWMCOLORIZATIONCOLORCHANGED:
				Invalidate();
				break;
			}
			base.WndProc(ref a);
		}

		protected override void OnDpiChanged(float a)
		{
			base.OnDpiChanged(a);
			UpdateLayout();
			Invalidate();
		}

		private void UpdateLayout()
		{
			if (logoBox == null)
			{
				return;
			}
			// Returns early if called before Init has created the logo box, which OnDpiChanged
			// could do.
			UpdateLogo();
			LayoutLogo();
			LayoutCloseButton();
		}

		private void UpdateLogo()
		{
			// Passes false, so the logo keeps its own colours here.
			logoBox.Image = RenderLogo(pU1q.HU1M.rp_logo, false);
		}

		private System.Drawing.Image RenderLogo(EAkj.xAkT logo, bool recolor = true)
		{
			global::Geometry.Size2D scaledSize = logo.Size * ContentScale;
			// The logo is scaled and then capped at 16 pixels per side times the scale; at scale
			// 1.5 a 20-by-20 logo becomes 30 by 30 and is clamped to 24 by 24. The canvas is one
			// pixel larger than the clamped size.
			global::Geometry.Size2D imageSize = scaledSize.Clamp(new global::Geometry.Size2D(0.0, 0.0), new global::Geometry.Size2D(16.0 * ContentScale, 16.0 * ContentScale));
			xAkU.PAk1 canvas = RAkg.TAkr.fAkN(B12G.C123.D1px(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, imageSize + 1.0, true);
			if (logo is SAQD.sAQ7 vectorLogo)
			{
				if (recolor)
				{
					// With recolor set, every colour of a vector logo is replaced by a fixed
					// colour while vUBR is true, and kept otherwise.
					vectorLogo.oAfi(color => gUig.yUir.Current.vUBR() ? KABK.fABu.OABP(4293717228u).pABp() : color);
				}
				vectorLogo.TAfs(canvas, imageSize);
			}
			else
			{
				canvas.bFg8(logo, new global::Geometry.Rect(0.0, 0.0, imageSize));
			}
			// The rendered canvas is encoded as PNG and decoded back into a GDI+ image for the
			// picture box.
			using (Stream stream = RAkg.TAkr.GAkc(B12G.C123.D1px(), canvas).bFNq(Quaratia.Platform.AxImageFormat.Png, false))
			{
				return System.Drawing.Image.FromStream(stream);
			}
		}

		private void LayoutLogo()
		{
			if (logoBox == null)
			{
				return;
			}
			int top = (int)(6.0 * ContentScale);
			int num = (int)(20.0 * ContentScale);
			logoBox.Top = top;
			logoBox.Size = new Size(num, num);
			// The left offset is 13 units above scale 1.25 and 14 otherwise, then scaled. At 1.0
			// that gives 14, and at 1.5 it gives 19 because 19.5 is truncated.
			logoBox.Left = (int)((13 + ((ContentScale > 1.25) ? 0 : 1)) * ContentScale);
		}

		/// <summary>
		/// Returns the window rectangle minus its inner area, leaving a band the width of the
		/// border on the left, right and bottom, and the title bar plus border at the top. For a
		/// 400-by-300 window at scale 1.0, the excluded inner rectangle is 390 by 260, offset by
		/// (5,35).
		/// </summary>
		public Region bVo7()
		{
			hLHR.dLHC.GLjD(base.Handle, out gLh9.lLhs rect);
			Rectangle windowRectangle = default(Rectangle);
			windowRectangle.X = rect.iLhW;
			windowRectangle.Y = rect.wLhX;
			windowRectangle.Width = rect.Width;
			windowRectangle.Height = rect.Height;
			Region region = new Region(windowRectangle);
			Rectangle inner = windowRectangle;
			inner.Width -= BorderWidth() * 2;
			inner.Height -= TitleBarHeight() + BorderWidth() * 2;
			inner.X += BorderWidth();
			inner.Y += TitleBarHeight() + BorderWidth();
			region.Exclude(inner);
			return region;
		}

		private void RefreshFrame()
		{
			hLHR.dLHC.GLjD(base.Handle, out gLh9.lLhs rect);
			hLHR.dLHC.hLbx(base.Handle, IntPtr.Zero, rect.iLhW, rect.wLhX, rect.Width, rect.Height, User32.WindowPositionFlags.SWP_DRAWFRAME | User32.WindowPositionFlags.SWP_NOACTIVATE);
		}

		public void dVov(bool a)
		{
			// WLwH is called only when a is true and uqAb is false. ShowDialog then blocks until
			// the dialog closes.
			if (a && !uqAb)
			{
				ownerDisabled = TLwF.JLwL.WLwH(Content.WLIb(), out _, true);
			}
			ShowDialog();
		}

		protected override void OnResize(EventArgs a)
		{
			InvalidateTitleBar();
			base.OnResize(a);
		}

		protected override void OnActivated(EventArgs a)
		{
			base.OnActivated(a);
			// Passes the same flag as the non-client paint check, as Invalidate's
			// invalidate-children argument.
			Invalidate(sqIA.UqIO.AqIw);
		}

		protected override void OnDeactivate(EventArgs a)
		{
			base.OnDeactivate(a);
			Invalidate(sqIA.UqIO.AqIw);
		}

		private void InvalidateTitleBar()
		{
			hLHR.dLHC.GLjD(base.Handle, out gLh9.lLhs rect);
			// The rectangle starts at (0,0) with the window's width and the title bar's height.
			gLh9.lLhs titleRect = default(gLh9.lLhs);
			titleRect.wLhX = 0;
			titleRect.iLhW = 0;
			titleRect.Width = rect.Width;
			titleRect.Height = TitleBarHeight();
			hLHR.dLHC.bLTq(base.Handle, ref titleRect, true);
			if (closeButton != null)
			{
				closeButton.Invalidate();
			}
		}

		private static Color TitleBarColor()
		{
			KABK.fABu color = gUig.yUir.zUBD().hL8C();
			return Color.FromArgb(color.TAB8());
		}

		private static Color CloseHoverColor()
		{
			KABK.fABu color = gUig.yUir.zUBD().lL8R();
			return Color.FromArgb(color.TAB8());
		}

		private static Color CloseGlyphColor()
		{
			KABK.fABu color = gUig.yUir.zUBD().OUVI();
			return Color.FromArgb(color.TAB8());
		}

		private static Color TitleTextColor()
		{
			KABK.fABu color = gUig.yUir.zUBD().jL86();
			return Color.FromArgb(color.TAB8());
		}

		private static Color BorderColor()
		{
			KABK.fABu color = gUig.yUir.zUBD().PrimaryBackgroundColor;
			return Color.FromArgb(color.TAB8());
		}

		private void CreateBrushes()
		{
			// New brushes and the pen are created on every call and replace the static ones.
			titleBarBrush = new SolidBrush(TitleBarColor());
			closeHoverBrush = new SolidBrush(CloseHoverColor());
			closeGlyphPen = new Pen(CloseGlyphColor());
			titleTextBrush = new SolidBrush(TitleTextColor());
			borderBrush = new SolidBrush(BorderColor());
		}

		protected override void OnPaint(PaintEventArgs a)
		{
			base.OnPaint(a);
			// When CqO8 returns true, nothing beyond base painting is drawn.
			if (CqO8())
			{
				return;
			}
			Graphics graphics = a.Graphics;
			hLHR.dLHC.GLjD(base.Handle, out gLh9.lLhs rect);
			// Starts with the whole window and removes the title bar and ContentRect, leaving the
			// border strip that borderBrush fills.
			Region region = new Region(Rectangle.FromLTRB(0, 0, rect.Width, rect.Height));
			Rectangle titleRect = default(Rectangle);
			titleRect.Location = new Point(0, 0);
			titleRect.Width = rect.Width;
			titleRect.Height = TitleBarHeight();
			region.Exclude(titleRect);
			region.Exclude(global::Quaratia.Platform.Tools.WindowsHelper.Rectangle(ContentRect));
			string text = Text;
			Font font = OqOy(NqOu());
			SizeF textSize = graphics.MeasureString(text, font);
			// Text starts 5 pixels right of the logo and is centred vertically in the title bar,
			// nudged down 2 pixels.
			PointF textOffset = new PointF((float)(logoBox.Right + 5), 2f + ((float)TitleBarHeight() - textSize.Height) / 2f);
			// The width is limited to the space before the close-button panel, so with
			// EllipsisCharacter trimming, long titles end in an ellipsis instead of running under
			// the button.
			RectangleF textRectangle = new RectangleF(textOffset, new SizeF(Math.Min((float)closeButtonPanel.Left - textOffset.X, textSize.Width + 1f), textSize.Height));
			StringFormat format = new StringFormat
			{
				Trimming = StringTrimming.EllipsisCharacter
			};
			SolidBrush titleBrush = titleBarBrush;
			Color frameColor;
			if (uqAb && WindowState != FormWindowState.Maximized)
			{
				// The colour from oLmA is used only when it returns 0; any other return value
				// gives blue.
				frameColor = ((QLmV.zLmc.oLmA(out int colorization, out bool _) == 0) ? Color.FromArgb(colorization) : Color.Blue);
			}
			else
			{
				frameColor = (gUig.yUir.Current.vUBR() ? Color.Gray : Color.LightGray);
			}
			graphics.FillRegion(borderBrush, region);
			graphics.FillRectangle(titleBrush, titleRect);
			graphics.DrawString(text, font, titleTextBrush, textRectangle, format);
			// Only when vUBR is true is a one-pixel line drawn under the title bar in
			// PrimaryBorderColor.
			if (gUig.yUir.Current.vUBR())
			{
				KABK.fABu borderColor = gUig.yUir.zUBD().PrimaryBorderColor;
				Pen pen = new Pen(Color.FromArgb(borderColor.TAB8()));
				Point from = new Point(titleRect.Left, titleRect.Bottom);
				Point to = new Point(titleRect.Right, from.Y);
				graphics.DrawLine(pen, from, to);
			}
			using (Pen framePen = new Pen(frameColor))
			{
				// DrawRectangle covers width plus one pixel, so subtracting one keeps the outline
				// inside the window.
				graphics.DrawRectangle(framePen, new Rectangle(0, 0, rect.Width - 1, rect.Height - 1));
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Repainting the title bar here is what makes OnDialogTitleChanged show the new
				// title.
				InvalidateTitleBar();
			}
		}

		protected override void OnClosed(EventArgs a)
		{
			MFVE(EventArgs.Empty);
			base.OnClosed(a);
			gUig.yUir.Current.eUGl(new EventHandler(OnThemeChanged));
		}

		protected override void OnShown(EventArgs a)
		{
			// Consumes the flag set by dVov once the dialog is on screen.
			if (ownerDisabled == true)
			{
				ownerDisabled = null;
				TLwF.JLwL.FLwT(Content.WLIb(), true);
			}
			// For a modal dialog with no focused control, focus goes to the first YOFg page among
			// the host's controls, if there is one.
			if (dialogInfo.Modal && Host.FocusedControl == null)
			{
				XOFN.YOFg page = eVaz.mVap.WV7Y<XOFN.YOFg>(Host.Controls);
				if (page != null)
				{
					page.Focus();
				}
			}
			base.OnShown(a);
		}

		protected override void OnSizeChanged(EventArgs a)
		{
			base.OnSizeChanged(a);
			ResizeContentPage();
			if (Content == null)
			{
				return;
			}
			// The first child of Content is resized to fill Content from its origin; this expects
			// Content to have at least one such child.
			hqiW.yqi0 child = eVaz.mVap.First<hqiW.yqi0>(Content.Children);
			global::Geometry.Size2D size = Content.Rect.Size;
			child.Rect = (global::Geometry.Rect)((global::Quaratia.Geometry.Vector2D)(0.0, 0.0), size);
		}

		public void wVo0(XOFN.YOFg a)
		{
			Host.AddControl(a);
			ResizeContentPage();
		}

		private void ResizeContentPage()
		{
			if (Host != null && eVaz.mVap.yV7Q<XOFN.YOFg>(Host.Controls))
			{
				XOFN.YOFg page = eVaz.mVap.First<XOFN.YOFg>(Host.Controls);
				// The page is sized in unscaled units; at scale 2.0, a 796-by-538 content
				// rectangle gives a page of 398 by 269.
				page.Size = ContentRect.Size / ContentScale;
			}
		}

		public override void PushDialogSize(global::Geometry.Size2D a, bool b = true)
		{
			global::Geometry.Size2D size = eVhz.EVhp.DVoA(a, dialogInfo.sNO8()) * ContentScale;
			// The current state is saved before any limit changes. With b true, PqOR and zqO5 both
			// receive size. Otherwise zqO5 receives twice the size and the border becomes sizable.
			dialogSizes.Push((Rect.Size / ContentScale, aqOC() / ContentScale, nqOP() / ContentScale));
			pUR2.sURJ.OURz(this, size);
			if (b)
			{
				PqOR(size);
				zqO5(size);
				return;
			}
			PqOR(size);
			zqO5(size * 2.0);
			base.FormBorderStyle = FormBorderStyle.Sizable;
		}

		public override void PopDialogSize()
		{
			if (eVaz.mVap.IsEmpty(dialogSizes))
			{
				return;
			}
			(global::Geometry.Size2D, global::Geometry.Size2D, global::Geometry.Size2D) tuple = ((dialogSizes.Count == 1) ? dialogSizes.Peek() : dialogSizes.Pop());
			global::Geometry.Size2D size = tuple.Item1;
			global::Geometry.Size2D minimumSize = tuple.Item2;
			global::Geometry.Size2D maximumSize = tuple.Item3;
			PqOR(minimumSize * ContentScale);
			zqO5(maximumSize * ContentScale);
			// When aqOC and nqOP come back equal, the border is made fixed again before the saved
			// size is reapplied at the current scale.
			if (aqOC() == nqOP())
			{
				base.FormBorderStyle = FormBorderStyle.FixedSingle;
			}
			pUR2.sURJ.OURz(this, size * ContentScale);
		}
	}
}
