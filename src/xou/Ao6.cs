/*
 * A dialog window that hosts the content described by a KEF.BlazorUCDialog and draws its own
 * caption bar, logo, title, close button and one-pixel border instead of the system frame. Create
 * builds the window, and Init adds the logo and close-button controls, subscribes to theme and
 * title changes, and lays everything out for the current content scale through ApplyScale. WndProc
 * removes the standard non-client area and answers NCHITTEST through HitTest, which sorts the
 * cursor into a four-row, three-column grid of resize, caption and client zones. OnPaint fills the
 * frame, caption and title with static brushes that are rebuilt whenever the theme changes.
 * PushDialogSize and PopDialogSize save and restore the size limits on a stack, kept in unscaled
 * units so that a DPI change between them is handled.
 */
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DrawingSize = System.Drawing.Size;
using DrawingPoint = System.Drawing.Point;
using User32 = Quaratia.Win32Wrapper.User32;

namespace xou
{
    public class Ao6 : HrT4.frTE
    {
        /// <summary>
        /// The class style includes VRedraw and HRedraw, so the whole window is repainted on any
        /// resize; the custom caption and border depend on the full width and height.
        /// </summary>
        private static readonly Or0P.Rr04 windowClass = Or0P.Rr04.Create("C49ED59E2812430FA87DCB8E0F22733E",
            User32.WindowClassStyles.VRedraw | User32.WindowClassStyles.HRedraw, null, null, IntPtr.Zero, null, null);

        private Panel closeButtonPanel;
        private PictureBox closeButton;
        private PictureBox logoBox;
        /// <summary>
        /// The PictureBox currently under the mouse, or null; IsHovered compares against it to
        /// choose the hover colors when painting.
        /// </summary>
        private PictureBox hoveredButton;
        /// <summary>
        /// ScaleTitleFont multiplies this by the scale on every ApplyScale call, so the factors
        /// build up across DPI changes.
        /// </summary>
        private float titleFontSize;
        /// <summary>
        /// The brushes and pen are static, so every instance shares them; each Init and each theme
        /// change replaces all five with new objects.
        /// </summary>
        private static SolidBrush backgroundBrush;
        private static SolidBrush hoverBrush;
        private static Pen crossPen;
        private static SolidBrush titleBrush;
        private static SolidBrush frameBrush;
        private KEF.BlazorUCDialog dialogInfo;
        /// <summary>
        /// Set by O2j4 before showing and consumed once in OnShown, where true triggers pEuf and
        /// resets the field to null.
        /// </summary>
        private bool? modalResult;
        /// <summary>
        /// Each entry is (size, min size, max size) divided by ContentScale at push time, so that
        /// PopDialogSize can rescale with whatever scale is current.
        /// </summary>
        private readonly Stack<(xrnm.wrnp, xrnm.wrnp, xrnm.wrnp)> dialogSizeStack = new Stack<(xrnm.wrnp, xrnm.wrnp, xrnm.wrnp)>();

        public static Or0P.Rr04 x2jU()
        {
            return windowClass;
        }

        /// <summary>
        /// info must be a KEF.BlazorUCDialog or the casts throw; dialogInfo is assigned before Init
        /// because Init subscribes to dialogInfo.TitleChanged. The size is scaled once, and that
        /// scaled value is given to both the form size and Init.
        /// </summary>
        public static new Ao6 Create(object info, bool fixedSize = false)
        {
            var wnd = new Ao6();
            wnd.Text = ((KEF.BlazorUCDialog)info).Title;
            wnd.FormBorderStyle = fixedSize
                ? FormBorderStyle.FixedSingle
                : FormBorderStyle.Sizable;
            wnd.MinimizeBox = false;
            wnd.MaximizeBox = false;
            wnd.ShowInTaskbar = false;
            wnd.ShowIcon = false;

            wnd.dialogInfo = (KEF.BlazorUCDialog)info;
            var size = ((KEF.BlazorUCDialog)info).Size * wnd.ContentScale;
            wnd.Size = drv9.YrvR.GetSize(size);
            wnd.Init(false, size);

            ((KEF.BlazorUCDialog)info).ContentControl = wnd;

            return wnd;
        }

        /// <summary>
        /// All frame metrics scale with ContentScale and truncate; at scale 1.5 the resize border
        /// is 7, the cross 15 and the caption 45.
        /// </summary>
        private int ResizeBorder()
        {
            return (int)(5 * this.ContentScale);
        }

        private void OnInfoTitleChanged(object sender, EventArgs e)
        {
            Text = dialogInfo.Title;
        }

        private int CrossSize()
        {
            return (int)(10 * this.ContentScale);
        }

        private int CaptionHeight()
        {
            return (int)(30 * ContentScale);
        }

        /// <summary>
        /// The button is a square one pixel shorter than the caption, placed one pixel in from the
        /// right edge; for a width of 400 and a caption of 30 it is 29×29 with the panel at Left
        /// 370.
        /// </summary>
        private void LayoutCloseButton()
        {
            if (closeButton != null) {
                var heightButtons = CaptionHeight() - 1;

                var sizeButton = new DrawingSize(heightButtons, heightButtons);

                var panel = closeButtonPanel;
                var button = closeButton;

                button.Size = sizeButton;
                panel.Size = sizeButton;

                closeButton.Left = 0;

                var locationPanel = base.Width - closeButtonPanel.Width - 1;
                closeButtonPanel.Left = locationPanel;
            }
        }

        /// <summary>
        /// base.Init runs first so that Content exists before bICp is set; the brushes are created
        /// before ApplyScale and before any paint that uses them.
        /// </summary>
        public override void Init(bool option, xrnm.wrnp? size = null)
        {
            base.Init(option, size);
            hOX.TOf.Current.WqDA(new EventHandler(OnThemeChanged));
            Content.bICp = new ooa.WoZ(this);

            logoBox = new PictureBox()
            {
                BackColor = CaptionBackgroundColor(),
                ForeColor = CaptionBackgroundColor(),
            };

            logoBox.Paint += new PaintEventHandler(OnLogoPaint);

            Controls.Add(logoBox);

            // The Top|Right anchor keeps the close button at the right edge as the form resizes,
            // and Top = 1 leaves the top border line uncovered.
            closeButtonPanel = new Panel()
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Top = 1,
            };

            closeButton = new PictureBox()
            {
                Top = 0
            };

            closeButton.Paint += new PaintEventHandler(OnCloseButtonPaint);
            closeButton.Click += new EventHandler(OnCloseButtonClick);
            closeButton.MouseEnter += new EventHandler(OnButtonMouseEnter);
            closeButton.MouseLeave += new EventHandler(OnButtonMouseLeave);

            dialogInfo.TitleChanged += new EventHandler(OnInfoTitleChanged);

            closeButtonPanel.Controls.Add(closeButton);

            Controls.Add(closeButtonPanel);

            CreateBrushes();
            ApplyScale(mIn8());
        }

        /// <summary>
        /// The brushes must be rebuilt before the repaint, because every paint handler reads the
        /// static brushes.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            this.CreateBrushes();
            this.UpdateLogo();
            this.closeButton.Invalidate();
            this.Invalidate();
        }

        /// <summary>
        /// The named center is really the top-left of the cross square. For a 29-pixel button and a
        /// cross of 10 it is (9,9), and the two diagonals run (9,9)→(19,19) and (9,19)→(19,9).
        /// While hovered, the cross is drawn in white on hoverBrush.
        /// </summary>
        private void OnCloseButtonPaint(object sender, PaintEventArgs e)
        {
            var buttone = (PictureBox)sender;

            var mouseIsOver = IsHovered(buttone);

            var buttonBrush = mouseIsOver
                ? hoverBrush
                : backgroundBrush;

            var graphics = e.Graphics;

            graphics.FillRectangle(buttonBrush, e.ClipRectangle);

            var pen = mouseIsOver
                ? Pens.White
                : crossPen;

            var center = new DrawingPoint(
                (buttone.Width - CrossSize()) / 2,
                (buttone.Height - CrossSize()) / 2);

            var crossPoint1 = new DrawingPoint(center.X + CrossSize(), center.Y + CrossSize());

            var crossPoint2 = new DrawingPoint(crossPoint1.X, center.Y);

            var crossPoint3 = new DrawingPoint(center.X, crossPoint1.Y);

            graphics.DrawLine(pen, center, crossPoint1);
            graphics.DrawLine(pen, crossPoint3, crossPoint2);
        }

        /// <summary>
        /// Centers the logo image in the box over the caption background; when the box is hovered,
        /// BackgroundImage is drawn in place of Image.
        /// </summary>
        private void OnLogoPaint(object sender, PaintEventArgs e)
        {
            var buttone = (PictureBox)sender;
            var image = buttone.Image;

            if (IsHovered(buttone))
                image = buttone.BackgroundImage;

            e.Graphics.FillRectangle(backgroundBrush, e.ClipRectangle);

            var imageOrigin = new DrawingPoint(
                (buttone.Width - image.Width) / 2,
                (buttone.Height - image.Height) / 2);

            e.Graphics.DrawImage(image, imageOrigin);
        }

        /// <summary>
        /// Passes message 16 with zero wParam and lParam to the form's own handle through YEco,
        /// instead of calling Close directly.
        /// </summary>
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            XrBV.erBK.YEco(base.Handle, 16u, IntPtr.Zero, IntPtr.Zero);
        }

        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            hoveredButton = (PictureBox)sender;
            hoveredButton.Invalidate();
        }

        /// <summary>
        /// Both the previously hovered box and the sender are invalidated after hover is cleared,
        /// so each repaints in its normal colors.
        /// </summary>
        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            var buttone = (PictureBox)sender;
            if (hoveredButton != null)
                hoveredButton.Invalidate();

            hoveredButton = null;

            buttone.Invalidate();
        }

        private bool IsHovered(PictureBox button)
        {
            return hoveredButton == button;
        }

        /// <summary>
        /// Removes one pixel of border on the left, right and bottom and the caption band at the
        /// top; a base rectangle of (0,0,400,300) with a caption of 30 gives (1,30,398,269).
        /// </summary>
        public override DrxM.prxs ContentRect
        {
            get
            {
                var oldRct = base.ContentRect;
                return new DrxM.prxs(
                    oldRct.X + 1, oldRct.Top + CaptionHeight(),
                    oldRct.Width - 2, oldRct.Height - CaptionHeight() - 1);
            }
        }

        /// <summary>
        /// lParam is split by sEi5 with y returned first, then x. Points outside the frame ring
        /// from U2jo count as client. Otherwise, with a window top of 100, a border of 5 and a
        /// caption of 30, y = 103 falls in row 0 (top resize band), y = 120 in row 1 (caption), and
        /// the last border-width strip at the bottom in row 3. Columns split in the same way at the
        /// left and right border bands, and mIct[row][column] gives the result.
        /// </summary>
        private User32.HitTestResult HitTest(nint lParam)
        {
            GraS.Oran.sEi5(lParam, out int y, out int x);
            if (!U2jo().IsVisible((float)x, (float)y))
                return User32.HitTestResult.HTCLIENT;

            XrBV.erBK.REnw(base.Handle, out XraB.ura0 windowRect);

            int row;
            if (y <= windowRect.UE3l + ResizeBorder())
                row = 0;
            else if (y <= windowRect.UE3l + CaptionHeight())
                row = 1;
            else if (y < windowRect.wE3i - ResizeBorder())
                row = 2;
            else
                row = 3;

            int column = x <= windowRect.LE3u + ResizeBorder() ? 0
                : x < windowRect.iE3R - ResizeBorder() ? 1 : 2;

            return mIct[row][column];
        }

        /// <summary>
        /// On CREATE the frame is refreshed and margins of -1 on every side are passed to REiO.
        /// Returning 1 for ERASEBKGND tells Windows the background is already erased, which avoids
        /// a flash before OnPaint. Returning early from NCCALCSIZE with a nonzero wParam leaves the
        /// client area covering the whole window. NCHITTEST lets nEi2 answer first and falls back
        /// to HitTest; an HTNOWHERE result goes on to the default handling.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch ((User32.WM)m.Msg)
            {
                case User32.WM.CREATE:
                    RefreshFrame();
                    var margins = new Crax.Grab(-1, -1, -1, -1);
                    wraV.praK.REiO(base.Handle, ref margins);
                    break;

                case User32.WM.ERASEBKGND:
                    m.Result = new IntPtr(1);
                    return;

                case User32.WM.NCCALCSIZE:
                    if (m.WParam.ToInt64() != 0)
                        return;
                    break;

                case User32.WM.NCHITTEST:
                    if (wraV.praK.nEi2(base.Handle, (uint)m.Msg, m.WParam, m.LParam, out nint result))
                    {
                        m.Result = result;
                        return;
                    }
                    var hit = HitTest(m.LParam);
                    if (hit != User32.HitTestResult.HTNOWHERE)
                    {
                        m.Result = new IntPtr((int)hit);
                        return;
                    }
                    break;

                case User32.WM.NCPAINT:
                    if (nrv1.Rrvc.bIgH)
                        return;
                    break;

                // The border color in OnPaint can come from the system colorization, so a change
                // to it forces a repaint.
                case User32.WM.DWMCOLORIZATIONCOLORCHANGED:
                    base.Invalidate();
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The new scale is applied to the child controls and the title font before the repaint.
        /// </summary>
        protected override void OnDpiChanged(float scale)
        {
            base.OnDpiChanged(scale);
            this.ApplyScale(scale);
            base.Invalidate();
        }

        /// <summary>
        /// Returns if Init has not yet created logoBox, so a DPI change before Init is ignored.
        /// </summary>
        private void ApplyScale(float scale)
        {
            if (logoBox == null)
                return;
            UpdateLogo();
            LayoutLogo();
            LayoutCloseButton();
            ScaleTitleFont(scale);
        }

        private void UpdateLogo()
        {
            var logo = (orK9.drKR)(object)t7O.c77.rp_logo;
            logoBox.Image = RenderIcon(logo, false);
        }

        /// <summary>
        /// The icon size is scaled, passed to LcII together with a zero size and a 16×16 size at
        /// the same scale, and the drawing context is made one unit larger. When recolor is true
        /// and zqaQ() is true, every color is replaced with a fixed ARGB value; otherwise colors
        /// are kept. The result is encoded as PNG and loaded back as an Image.
        /// </summary>
        private Image RenderIcon(BrbP.Jrb4 icon, bool recolor = true)
        {
            var svgSize = icon.Size * ContentScale;
            var imageSize = svgSize.LcII(new xrnm.wrnp(0, 0), new xrnm.wrnp(16 * ContentScale, 16 * ContentScale));
            var context = yrbn.Trbx.nn06(B7o.O78.oqyr(), LineHeightOptions.Default, imageSize + 1, true);
            var svg = (orK9.drKR)(object)icon;

            if (recolor)
                svg.HnM1(color => hOX.TOf.Current.zqaQ() ? XrKJ.WrKo.QnQG(0xFFECECECu).mnQn() : color);

            svg.lnMY(context, imageSize);

            return Image.FromStream(yrbn.Trbx.Fn0s(B7o.O78.oqyr(), context).IFQN(AxImageFormat.Png, false));
        }

        /// <summary>
        /// At scale 1 the logo is 20×20 at Top 6, Left 14; above scale 1.25 the extra unit is
        /// dropped, so at 1.5 it is 30×30 at Top 9, Left 19.
        /// </summary>
        private void LayoutLogo()
        {
            if (logoBox == null)
                return;
            var top = (int)(6 * ContentScale);
            var c = (int)(20 * ContentScale);
            logoBox.Top = top;
            logoBox.Size = new System.Drawing.Size(c, c);
            logoBox.Left = (int)((13 + (ContentScale > 1.25 ? 0 : 1)) * ContentScale);
        }

        private void ScaleTitleFont(float scale)
        {
            titleFontSize *= scale;
        }

        /// <summary>
        /// Builds the frame region in screen coordinates: the whole window minus an inner rectangle
        /// inset by the border on the left, right and bottom, and by caption plus border at the
        /// top. For a 400×300 window at the origin with caption 30 and border 5, the excluded
        /// rectangle is (5,35,390,260).
        /// </summary>
        public Region U2jo()
        {
            XrBV.erBK.REnw(base.Handle, out XraB.ura0 rc1);
            var rct = new Rectangle(rc1.LE3u, rc1.UE3l, rc1.Width, rc1.Height);

            var rg1 = new Region(rct);

            rct.Width -= ResizeBorder() * 2;
            rct.Height -= CaptionHeight() + ResizeBorder() * 2;
            rct.X += ResizeBorder();
            rct.Y += CaptionHeight() + ResizeBorder();
            rg1.Exclude(rct);

            return rg1;
        }

        /// <summary>
        /// Reapplies the window's current bounds with SWP_DRAWFRAME, so Windows recalculates the
        /// frame (and with it NCCALCSIZE) without activating the window.
        /// </summary>
        private void RefreshFrame()
        {
            XrBV.erBK.REnw(base.Handle, out XraB.ura0 nativeRc);
            XrBV.erBK.BEn0(base.Handle, IntPtr.Zero, nativeRc.LE3u, nativeRc.UE3l,
                nativeRc.Width, nativeRc.Height, User32.WindowPositionFlags.SWP_DRAWFRAME | User32.WindowPositionFlags.SWP_NOACTIVATE);
        }

        /// <summary>
        /// When prepareContent is set and AIcz is false, the result of GEuK is stored before
        /// ShowDialog blocks; OnShown acts on it.
        /// </summary>
        public void O2j4(bool prepareContent)
        {
            if (prepareContent && !AIcz)
                modalResult = ErZi.PrZX.GEuK(Content.EI8h(), out nint _, true);
            base.ShowDialog();
        }

        protected override void OnResize(EventArgs e)
        {
            UpdateCaption();
            base.OnResize(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Invalidate(nrv1.Rrvc.bIgH);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Invalidate(nrv1.Rrvc.bIgH);
        }

        /// <summary>
        /// Invalidates a caption-height strip across the full width through kEYY. The null check
        /// matters because Create sets Text, which calls this method, before Init creates the close
        /// button.
        /// </summary>
        private void UpdateCaption()
        {
            XrBV.erBK.REnw(base.Handle, out XraB.ura0 windowRect);

            var bufferRect1 = new XraB.ura0()
            {
                UE3l = 0,
                LE3u = 0,
                Width = windowRect.Width,
                Height = CaptionHeight()
            };

            XrBV.erBK.kEYY(base.Handle, ref bufferRect1, true);

            if (closeButton == null) return;

            closeButton.Invalidate();
        }

        private static Color CaptionBackgroundColor()
        {
            return Color.FromArgb(hOX.TOf.Uqam().DataGridHeaderBackColor.VnQg());
        }

        private static Color CloseHoverColor()
        {
            return Color.FromArgb(hOX.TOf.Uqam().DataGridBorderColor.VnQg());
        }

        private static Color CloseCrossColor()
        {
            return Color.FromArgb(hOX.TOf.Uqam().Gq6D().VnQg());
        }

        private static Color CaptionTextColor()
        {
            return Color.FromArgb(hOX.TOf.Uqam().DataGridHeaderForeColor.VnQg());
        }

        private static Color FrameBackgroundColor()
        {
            return Color.FromArgb(hOX.TOf.Uqam().PrimaryBackgroundColor.VnQg());
        }

        /// <summary>
        /// Allocates new brushes every time and overwrites the static fields that all instances
        /// use.
        /// </summary>
        private void CreateBrushes()
        {
            backgroundBrush = new SolidBrush(CaptionBackgroundColor());
            hoverBrush = new SolidBrush(CloseHoverColor());
            crossPen = new Pen(CloseCrossColor());
            titleBrush = new SolidBrush(CaptionTextColor());
            frameBrush = new SolidBrush(FrameBackgroundColor());
        }

        /// <summary>
        /// The frame region is the window minus the caption and minus ContentRect, leaving the
        /// border strips. The title starts 5 pixels right of the logo; with a caption of 30 and a
        /// text height of 16 its y is 2 + 7 = 9, and its width is capped at the space before the
        /// close panel, trimmed with an ellipsis. With AIcz set and the window not maximized, the
        /// border uses the colorization color, or blue if mEig returns nonzero; otherwise it uses
        /// gray or light gray depending on zqaQ().
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (SIch())
                return;

            var graphics = e.Graphics;
            XrBV.erBK.REnw(base.Handle, out XraB.ura0 windowRect);

            var frameRegion = new Region(Rectangle.FromLTRB(0, 0, windowRect.Width, windowRect.Height));
            var captionRect = new Rectangle
            {
                Location = new DrawingPoint(0, 0),
                Width = windowRect.Width,
                Height = CaptionHeight()
            };
            frameRegion.Exclude(captionRect);
            frameRegion.Exclude(DirectXInterop.PlatformExtensions.ToDrawingRectangle(ContentRect));

            var title = Text;
            var font = xInN(titleFontSize);
            var titleSize = graphics.MeasureString(title, font);
            var titleOrigin = new PointF(logoBox.Right + 5, 2f + (CaptionHeight() - titleSize.Height) / 2f);
            var titleRect = new RectangleF(titleOrigin,
                new SizeF(Math.Min(closeButtonPanel.Left - titleOrigin.X, titleSize.Width + 1f), titleSize.Height));
            var format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter };
            var captionBrush = backgroundBrush;

            Color borderColor;
            if (AIcz && base.WindowState != FormWindowState.Maximized)
                borderColor = wraV.praK.mEig(out int colorization, out bool _) != 0
                    ? Color.Blue
                    : Color.FromArgb(colorization);
            else
                borderColor = hOX.TOf.Current.zqaQ() ? Color.Gray : Color.LightGray;

            graphics.FillRegion(frameBrush, frameRegion);
            graphics.FillRectangle(captionBrush, captionRect);
            graphics.DrawString(title, font, titleBrush, titleRect, format);

            if (hOX.TOf.Current.zqaQ())
            {
                var separatorPen = new Pen(Color.FromArgb(hOX.TOf.Uqam().PrimaryBorderColor.VnQg()));
                var start = new DrawingPoint(captionRect.Left, captionRect.Bottom);
                var end = new DrawingPoint(captionRect.Right, start.Y);
                graphics.DrawLine(separatorPen, start, end);
            }

            using (var borderPen = new Pen(borderColor))
            {
                // The width and height are reduced by 1 so the right and bottom edges of the
                // border fall inside the window.
                graphics.DrawRectangle(borderPen, new Rectangle(0, 0, windowRect.Width - 1, windowRect.Height - 1));
            }
        }

        /// <summary>
        /// Setting the title also invalidates the caption strip so the new text is drawn.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
                UpdateCaption();
            }
        }

        /// <summary>
        /// The theme handler registered in Init is passed to qqD6 after closing completes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            nFHk(EventArgs.Empty);
            base.OnClosed(e);
            hOX.TOf.Current.qqD6(new EventHandler(OnThemeChanged));
        }

        protected override void OnShown(EventArgs e)
        {
            if (modalResult == true)
            {
                modalResult = null;
                ErZi.PrZX.pEuf(Content.EI8h(), true);
            }
            // When q704() is true and EYZp() returns null, the first kwG found in the host gets
            // keyboard focus.
            if (dialogInfo.q704() && Host.EYZp() == null)
            {
                var browserControl = FHt.jHD.Q2eO<Qw3.kwG>(Host.gYZ6());
                if (browserControl != null)
                    browserControl.Focus();
            }
            base.OnShown(e);
        }

        /// <summary>
        /// Keeps the hosted control in step with ContentRect, and gives the first child of Content
        /// Content's size at the origin.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateHostSize();
            if (Content != null)
            {
                var c = FHt.jHD.First<QrEs.KrEP>(Content.Children);
                var rect = Content.Rect;
                var b = rect.Size;
                c.Rect = (DrxM.prxs)((irxv.srxh)(0d, 0d), b);
            }
        }

        public void A2jA(Qw3.kwG control)
        {
            Host.tYTu(control);
            UpdateHostSize();
        }

        /// <summary>
        /// The control is sized in unscaled units: a ContentRect of 600×405 at scale 1.5 gives
        /// 400×270.
        /// </summary>
        private void UpdateHostSize()
        {
            if (Host != null && FHt.jHD.F2en<Qw3.kwG>(Host.gYZ6()))
            {
                var b = this.ContentRect;
                FHt.jHD.First<Qw3.kwG>(Host.gYZ6()).Size = b.Size / ContentScale;
            }
        }

        /// <summary>
        /// The current size and the values from tIcx() and bIcU() are saved unscaled before the new
        /// size is applied. For a fixed size both limits equal the scaled size; otherwise CIcQ gets
        /// twice that size (400×300 gives 800×600) and the border becomes sizable.
        /// </summary>
        public override void PushDialogSize(xrnm.wrnp size, bool fixedSize = true)
        {
            var scaled = moU.joJ.f2jj(size, dialogInfo.HasTitleBar) * ContentScale;
            var rect = Rect;
            dialogSizeStack.Push((rect.Size / ContentScale, tIcx() / ContentScale, bIcU() / ContentScale));
            a2G.U2q.PYE2(this, scaled);

            if (fixedSize)
            {
                iIc9(scaled);
                CIcQ(scaled);
            }
            else
            {
                iIc9(scaled);
                CIcQ(scaled * 2);
                base.FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        /// <summary>
        /// With one entry left it is only peeked, so the base size is never removed and further
        /// pops keep restoring it. If the two limits match after the restore, the border is set
        /// back to FixedSingle.
        /// </summary>
        public override void PopDialogSize()
        {
            if (FHt.jHD.IsEmpty(dialogSizeStack))
                return;

            var entry = dialogSizeStack.Count == 1
                ? dialogSizeStack.Peek()
                : dialogSizeStack.Pop();
            var (size, minSize, maxSize) = entry;

            iIc9(minSize * ContentScale);
            CIcQ(maxSize * ContentScale);
            if (tIcx() == bIcU())
                base.FormBorderStyle = FormBorderStyle.FixedSingle;

            a2G.U2q.PYE2(this, size * ContentScale);
        }
    }
}
