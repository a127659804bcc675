/*
 * A custom-drawn dialog window that paints its own caption bar, close button, logo, frame and
 * border. It also does its own non-client hit testing. Create casts the info object, sizes the
 * form by ContentScale and calls Init, which builds the logo and close-button controls, subscribes
 * to theme changes and fills the brushes that the paint handlers use. WndProc extends the DWM
 * frame over the window and swallows the non-client size calculation, so the client area spans the
 * whole window. OnPaint and WThe then carve that area into caption, frame ring and content using
 * the scaled frame width and caption height. PushDialogSize and PopDialogSize keep a stack of
 * unscaled sizes, so a restore rescales with the ContentScale in effect at that moment.
 */
namespace Ppr
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Quaratia.Platform;
    using Quaratia.Platform.RichTextServices;
    using Quaratia.Win32Wrapper;

    public class qpI : sxLR.dxL6
    {
        /// <summary>
        /// Built once for the type and shared by every instance through eThV; the style flags ask
        /// for a redraw whenever the width or height changes.
        /// </summary>
        private static readonly FxSb.KxSR windowClass = FxSb.KxSR.Create(
            wxDc.FxDB.bJku(211522),
            User32.WindowClassStyles.VerticalRedraw | User32.WindowClassStyles.HorizontalRedraw,
            null, null, IntPtr.Zero, null, null);

        private Panel closeButtonPanel;
        private PictureBox closeButton;
        private PictureBox logoBox;
        private PictureBox hoveredBox;
        private float captionFontSize;
        /// <summary>
        /// These brushes and the pen are static, so all qpI instances share them; every
        /// CreateBrushes call, from any instance's Init or theme change, replaces them for all of
        /// them.
        /// </summary>
        private static SolidBrush backgroundBrush;
        private static SolidBrush hoverBrush;
        private static Pen glyphPen;
        private static SolidBrush captionTextBrush;
        private static SolidBrush frameBrush;
        private h49.O4E dialogInfo;
        /// <summary>
        /// Set only by lThb, when restoreOwner is true and the form is not active; OnShown acts on
        /// it only when it is true and then clears it to null.
        /// </summary>
        private bool? ownerState;
        /// <summary>
        /// Entries are stored divided by ContentScale, so they stay in unscaled units and
        /// PopDialogSize multiplies them back by the scale current at restore time.
        /// </summary>
        private readonly Stack<(global::Quaratia.SizeD size, global::Quaratia.SizeD minimumSize, global::Quaratia.SizeD maximumSize)> dialogSizes = new();

        /// <summary>
        /// Values are truncated: at ContentScale 1.5 the frame is 7 pixels (7.5) and the caption
        /// bar is 45.
        /// </summary>
        private int FrameBorderWidth() => (int) (5.0 * ContentScale);

        private int CaptionBarHeight() => (int) (30.0 * ContentScale);

        public static FxSb.KxSR eThV()
        {
            return windowClass;
        }

        /// <summary>
        /// The info argument must be an h49.O4E, or the cast throws; for example, a DialogSize of
        /// 400x300 at ContentScale 1.25 gives a 500x375 form that is passed to Init.
        /// </summary>
        public static qpI Create( object info, bool fixedSize = false )
        {
            h49.O4E hostInfo = (h49.O4E) info;
            qpI form = new qpI {
                Text = hostInfo.Title
            };
            form.FormBorderStyle = fixedSize ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.ShowIcon = false;
            form.dialogInfo = hostInfo;
            global::Quaratia.SizeD size = hostInfo.DialogSize * form.ContentScale;
            form.Size = mxjo.VxjY.bBst(size);
            form.Init(false, size);
            // The info gets its Host only after Init has run, so anything reached through
            // hostInfo.Host already sees the controls and brushes.
            hostInfo.Host = form;
            return form;
        }

        private void OnInfoTitleChanged(object sender, EventArgs e)
        {
            Text = dialogInfo.Title;
        }

        private int CloseGlyphSize() => (int) (10.0 * ContentScale);

        /// <summary>
        /// The button and its panel are squares one pixel short of the caption height, 29x29 at
        /// scale 1, so they stay inside the caption bar. The panel sits one pixel in from the right
        /// edge, and its right anchor keeps it there as the form resizes.
        /// </summary>
        private void LayoutCloseButton()
        {
            if (closeButton == null)
                return;
            int side = CaptionBarHeight() - 1;
            Size size = new(side, side);
            closeButton.Size = size;
            closeButtonPanel.Size = size;
            closeButton.Left = 0;
            closeButtonPanel.Left = Width - closeButtonPanel.Width - 1;
        }

        /// <summary>
        /// ApplyScale comes last because it returns early until logoBox exists. CreateBrushes comes
        /// before it, so the paint handlers find filled brushes. The theme subscription made here
        /// is removed in OnClosed.
        /// </summary>
        public override void Init(bool flag, global::Quaratia.SizeD? size = null)
        {
            base.Init(flag, size);
            norratra.HtN.Current.Svn5(OnThemeChanged);
            bpp.tpW tpw = new(this);
            Content.MBL9 = tpw;
            PictureBox pictureBox1 = new()
            {
                BackColor = BackgroundColor(),
                ForeColor = BackgroundColor()
            };
            logoBox = pictureBox1;
            logoBox.Paint += OnLogoPaint;
            Controls.Add(logoBox);
            Panel panel1 = new()
            {
                Anchor = (AnchorStyles.Top | AnchorStyles.Right),
                Top = 1
            };
            closeButtonPanel = panel1;
            PictureBox pictureBox2 = new()
            {
                Top = 0
            };
            closeButton = pictureBox2;
            closeButton.Paint += OnCloseButtonPaint;
            closeButton.Click += OnCloseButtonClick;
            closeButton.MouseEnter += OnButtonMouseEnter;
            closeButton.MouseLeave += OnButtonMouseLeave;
            // Keeps the form's Text, and with it the painted caption, in step with later title
            // changes on the info object.
            dialogInfo.TitleChanged += OnInfoTitleChanged;
            closeButtonPanel.Controls.Add(closeButton);
            Controls.Add(closeButtonPanel);
            CreateBrushes();
            ApplyScale(GetDpiScale());
        }

        /// <summary>
        /// Brushes come first so that the repaints triggered after them use the new theme colours;
        /// the logo is re-rendered at the current scale.
        /// </summary>
        private void OnThemeChanged(object sender, EventArgs e)
        {
            CreateBrushes();
            UpdateLogo();
            closeButton.Invalidate();
            Invalidate();
        }

        /// <summary>
        /// The button is filled with the hover brush while hovered and with the background brush
        /// otherwise, and two lines form an X of CloseGlyphSize centred in the box. For a 29-pixel
        /// box at scale 1 the glyph is 10, so the lines run (9,9)-(19,19) and (9,19)-(19,9).
        /// </summary>
        private void OnCloseButtonPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            PictureBox box = (PictureBox) sender;
            bool hovered = IsHovered(box);
            SolidBrush brush = hovered ? hoverBrush : backgroundBrush;
            graphics.FillRectangle(brush, e.ClipRectangle);
            Pen pen = hovered ? Pens.White : glyphPen;
            Point point1 = new((box.Width - CloseGlyphSize()) / 2, (box.Height - CloseGlyphSize()) / 2);
            Point point2 = new(point1.X + CloseGlyphSize(), point1.Y + CloseGlyphSize());
            Point point3 = new(point2.X, point1.Y);
            Point point4 = new(point1.X, point2.Y);
            graphics.DrawLine(pen, point1, point2);
            graphics.DrawLine(pen, point4, point3);
        }

        /// <summary>
        /// Draws Image centred on the background, or BackgroundImage while this box is the hovered
        /// one; it relies on UpdateLogo having set Image.
        /// </summary>
        private void OnLogoPaint(object sender, PaintEventArgs e)
        {
            PictureBox box = (PictureBox) sender;
            e.Graphics.FillRectangle(backgroundBrush, e.ClipRectangle);
            Image image = IsHovered(box) ? box.BackgroundImage : box.Image;
            Point location = new((box.Width - image.Width) / 2, (box.Height - image.Height) / 2);
            e.Graphics.DrawImage(image, location);
        }

        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Hands the form's handle, the fixed value 16 and two zero parameters to
            // oxKq.CxK7.JJJQ instead of calling Close.
            oxKq.CxK7.JJJQ(Handle, 16u, IntPtr.Zero, IntPtr.Zero);
        }

        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            hoveredBox = (PictureBox) sender;
            hoveredBox.Invalidate();
        }

        /// <summary>
        /// The previously hovered box and the sender are both repainted before the hover is
        /// cleared, so neither keeps its highlight.
        /// </summary>
        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            PictureBox previous = hoveredBox;
            if (previous != null)
                previous.Invalidate();
            ((PictureBox) sender).Invalidate();
            hoveredBox = null;
        }

        private bool IsHovered(PictureBox box) => hoveredBox == box;

        /// <summary>
        /// Insets the base rectangle by one pixel on the left, right and bottom and by the caption
        /// height at the top; at scale 1 a base of (0,0,400,300) becomes (1,30,398,269).
        /// </summary>
        public override gxqi.Qxqy ContentRect
        {
            get
            {
                gxqi.Qxqy rect = base.ContentRect;
                return new gxqi.Qxqy(rect.X + 1.0, rect.Top + CaptionBarHeight(),
                    rect.Width - 2.0, rect.Height - CaptionBarHeight() - 1.0);
            }
        }

        /// <summary>
        /// Points outside the frame ring from WThe count as client. Other points are placed in one
        /// of four rows and three columns of the window rectangle, and the cell is looked up in
        /// HitTestGrid. With the window top at 100 and scale 1, y=103 gives row 0 (up to 105),
        /// y=120 gives row 1 (up to 130), and y within 5 pixels of the bottom gives row 3. RJiB
        /// yields y before x.
        /// </summary>
        private User32.HitTestResult GetHitTestResult(nint lParam)
        {
            xxDG.AxD8.RJiB(lParam, out int y, out int x);
            if (!WThe().IsVisible(x, y))
                return User32.HitTestResult.HTCLIENT;

            oxKq.CxK7.eJBb(Handle, out NxDD.OxDe windowRect);

            int row;
            if (y <= windowRect.sJgT + FrameBorderWidth())
                row = 0;
            else if (y <= windowRect.sJgT + CaptionBarHeight())
                row = 1;
            else if (y < windowRect.BJgv - FrameBorderWidth())
                row = 2;
            else
                row = 3;

            int column;
            if (x <= windowRect.VJgy + FrameBorderWidth())
                column = 0;
            else if (x < windowRect.nJg0 - FrameBorderWidth())
                column = 1;
            else
                column = 2;

            return sxLR.dxL6.HitTestGrid[row][column];
        }

        protected override void WndProc(ref Message m)
        {
            switch ((User32.WM) m.Msg)
            {
            // The frame is refreshed first so that the non-client size is recalculated; margins of
            // -1 on every side then ask DWM to extend the frame over the whole window.
            case User32.WM.CREATE:
                RefreshFrame();
                exDa.txDu margins = new(-1, -1, -1, -1);
                Prototyping.Native.DwmNative.ExtendFrameIntoClientArea(Handle, ref margins);
                break;
            // Reporting the background as erased without calling base avoids a flicker-causing
            // erase; OnPaint covers the entire surface.
            case User32.WM.ERASEBKGND:
                m.Result = new IntPtr(1);
                return;
            // Returning without base leaves the result at zero, so Windows keeps the whole window
            // rectangle as client area; the caption and frame are drawn by OnPaint.
            case User32.WM.NCCALCSIZE:
                if (m.WParam.ToInt64() != 0L)
                    return;
                break;
            // DWM gets the first chance at the point. If it does not handle it, the custom grid
            // decides, and an HTNOWHERE result falls through to the default handling.
            case User32.WM.NCHITTEST:
                if (Prototyping.Native.DwmNative.DefWindowProc(Handle, (uint) m.Msg, m.WParam, m.LParam, out nint result))
                {
                    m.Result = result;
                    return;
                }
                User32.HitTestResult hit = GetHitTestResult(m.LParam);
                if (hit != User32.HitTestResult.HTNOWHERE)
                {
                    m.Result = (IntPtr) (int) hit;
                    return;
                }
                break;
            case User32.WM.NCPAINT:
                if (kxj2.Sxj9.SBsD)
                    return;
                break;
            // Repaints so that the border of an active form picks up the new colour from
            // GetColorizationColor in OnPaint.
            case User32.WM.DWMCOLORIZATIONCOLORCHANGED:
                Invalidate();
                break;
            }

            base.WndProc(ref m);
        }

        protected override void OnDpiChanged(float e)
        {
            base.OnDpiChanged(e);
            ApplyScale(e);
            Invalidate();
        }

        /// <summary>
        /// A no-op until Init has created logoBox. The caption font size is multiplied rather than
        /// set, so successive DPI changes compound on the stored value.
        /// </summary>
        private void ApplyScale(float factor)
        {
            if (logoBox == null)
                return;
            UpdateLogo();
            LayoutLogo();
            LayoutCloseButton();
            ScaleCaptionFont(factor);
        }

        private void UpdateLogo()
        {
            var logo = (PxAo.FxAY) (object) uvO.Hv0.rp_logo;
            logoBox.Image = RenderImage(logo, false);
        }

        /// <summary>
        /// Scales the source size, clamps each side to at most 16 times ContentScale, and renders
        /// onto a canvas one unit larger; the result is round-tripped through PNG into a
        /// System.Drawing image. For a 24x24 source at 1.5 the scaled 36x36 clamps to 24x24 on a
        /// 25x25 canvas. When themed is true and OvcY reports true, every colour is replaced by one
        /// fixed colour; otherwise colours are kept.
        /// </summary>
        private Image RenderImage(ox7b.IImage source, bool themed = true)
        {
            global::Quaratia.SizeD scaledSize = source.Size * ContentScale;
            global::Quaratia.SizeD size = scaledSize.Clamp(new global::Quaratia.SizeD(0.0, 0.0),
                new global::Quaratia.SizeD(16.0 * ContentScale, 16.0 * ContentScale));
            Ix7j.jx7C canvas = Jx78.rx7a.xmjJ(AppRuntime.AppHost.DebugConsole, LineHeightOptions.Default, size + 1.0, true);
            var drawable = (PxAo.FxAY) (object) source;
            if (themed)
                drawable.tmej(color => norratra.HtN.Current.OvcY() ? nxAg.NxAU.vm72(4293717228u).Pm7S() : color);
            drawable.FmeY(canvas, size);
            return Image.FromStream(Jx78.rx7a.Xmju(AppRuntime.AppHost.DebugConsole, canvas).GetStream(AxImageFormat.Png, false));
        }

        /// <summary>
        /// The left offset is 14 times the scale up to 1.25 and 13 times it above that, truncated:
        /// 14 pixels at 1.0 and 19 at 1.5.
        /// </summary>
        private void LayoutLogo()
        {
            if (logoBox == null)
                return;
            int top = (int) (6.0 * ContentScale);
            int side = (int) (20.0 * ContentScale);
            logoBox.Top = top;
            logoBox.Size = new Size(side, side);
            logoBox.Left = (int) ((13 + (ContentScale > 1.25 ? 0 : 1)) * ContentScale);
        }

        private void ScaleCaptionFont(float factor)
        {
            captionFontSize *= factor;
        }

        /// <summary>
        /// Returns the window rectangle minus an inner rectangle, leaving a band of frame width on
        /// the left, right and bottom and caption plus frame width on top. For a 400x300 window at
        /// scale 1 the inner part is 390x260 at offset (5,35). Coordinates come from the window
        /// rectangle, matching the screen points tested in GetHitTestResult.
        /// </summary>
        public Region WThe()
        {
            oxKq.CxK7.eJBb(Handle, out NxDD.OxDe windowRect);
            Rectangle bounds = default;
            bounds.X = windowRect.VJgy;
            bounds.Y = windowRect.sJgT;
            bounds.Width = windowRect.Width;
            bounds.Height = windowRect.Height;
            Region region = new(bounds);
            Rectangle inner = bounds;
            inner.Width -= FrameBorderWidth() * 2;
            inner.Height -= CaptionBarHeight() + FrameBorderWidth() * 2;
            inner.X += FrameBorderWidth();
            inner.Y += CaptionBarHeight() + FrameBorderWidth();
            region.Exclude(inner);
            return region;
        }

        /// <summary>
        /// Moves the window to its current position and size with SWP_DRAWFRAME, which makes
        /// Windows recalculate and redraw the non-client frame without activating the window.
        /// </summary>
        private void RefreshFrame()
        {
            oxKq.CxK7.eJBb(Handle, out NxDD.OxDe windowRect);
            oxKq.CxK7.SJB5(Handle, IntPtr.Zero, windowRect.VJgy, windowRect.sJgT, windowRect.Width, windowRect.Height,
                User32.WindowPositionFlags.SWP_DRAWFRAME | User32.WindowPositionFlags.SWP_NOACTIVATE);
        }

        /// <summary>
        /// Optionally records the result of SJRG for OnShown to act on, then shows the form
        /// modally.
        /// </summary>
        public void lThb(bool restoreOwner)
        {
            if (restoreOwner && !isActive)
                ownerState = jxeJ.ixek.SJRG(Content.VBzK(), out nint _, true);
            ShowDialog();
        }

        protected override void OnResize(EventArgs e)
        {
            InvalidateCaption();
            base.OnResize(e);
        }

        /// <summary>
        /// Activation changes the border colour chosen in OnPaint, so the whole form is repainted,
        /// including its children when kxj2.Sxj9.SBsD is true.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            Invalidate(kxj2.Sxj9.SBsD);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Invalidate(kxj2.Sxj9.SBsD);
        }

        /// <summary>
        /// The rectangle is in client coordinates, from (0,0) to the window width and the caption
        /// height, so only the caption strip and the close button are repainted.
        /// </summary>
        private void InvalidateCaption()
        {
            oxKq.CxK7.eJBb(Handle, out NxDD.OxDe windowRect);
            NxDD.OxDe captionRect = default;
            captionRect.sJgT = 0;
            captionRect.VJgy = 0;
            // The caption starts at the origin, so its right and bottom edges are its width and
            // height.
            captionRect.nJg0 = windowRect.Width;
            captionRect.BJgv = CaptionBarHeight();
            oxKq.CxK7.yJmj(Handle, ref captionRect, true);
            closeButton?.Invalidate();
        }

        /// <summary>
        /// Each colour helper reads the current theme on every call, so CreateBrushes always picks
        /// up the latest values.
        /// </summary>
        private static Color BackgroundColor()
        {
            return System.Drawing.Color.FromArgb(norratra.HtN.avcn().yCed().rm7e());
        }

        private static Color HoverColor()
        {
            return System.Drawing.Color.FromArgb(norratra.HtN.avcn().qCeH().rm7e());
        }

        private static Color GlyphColor()
        {
            return System.Drawing.Color.FromArgb(norratra.HtN.avcn().Wvl0().rm7e());
        }

        private static Color CaptionTextColor()
        {
            return System.Drawing.Color.FromArgb(norratra.HtN.avcn().qCeb().rm7e());
        }

        private static Color FrameColor()
        {
            return System.Drawing.Color.FromArgb(norratra.HtN.avcn().PrimaryBackgroundColor.rm7e());
        }

        private void CreateBrushes()
        {
            backgroundBrush = new SolidBrush(BackgroundColor());
            hoverBrush = new SolidBrush(HoverColor());
            glyphPen = new Pen(GlyphColor());
            captionTextBrush = new SolidBrush(CaptionTextColor());
            frameBrush = new SolidBrush(FrameColor());
        }

        /// <summary>
        /// Paints nothing of its own once the form is closed. The frame region is the whole window
        /// minus the caption and ContentRect. The title starts 5 pixels right of the logo: at scale
        /// 1, 39 for a logo ending at 34, and y is 9 for 16-pixel text in a 30-pixel caption. Its
        /// width is capped at the gap before the close button, with ellipsis trimming. The border
        /// uses the DWM colorization colour when the form is active and not maximized, falling back
        /// to blue if that call fails, and grey or light grey otherwise. Items are drawn in order
        /// so the one-pixel border, sized width-1 by height-1 to stay in bounds, ends up on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (IsClosed)
                return;

            Graphics graphics = e.Graphics;
            oxKq.CxK7.eJBb(Handle, out NxDD.OxDe windowRect);
            Region frame = new(Rectangle.FromLTRB(0, 0, windowRect.Width, windowRect.Height));
            Rectangle caption = new(0, 0, windowRect.Width, CaptionBarHeight());
            frame.Exclude(caption);
            frame.Exclude(txLv.FxL2.FBRk(ContentRect));

            string text = Text;
            Font font = sxLR.dxL6.GetFont(captionFontSize);
            SizeF textSize = graphics.MeasureString(text, font);
            PointF textLocation = new(logoBox.Right + 5, 2f + (CaptionBarHeight() - textSize.Height) / 2f);
            RectangleF textRect = new(textLocation,
                new SizeF(Math.Min(closeButtonPanel.Left - textLocation.X, textSize.Width + 1f), textSize.Height));
            StringFormat format = new() { Trimming = StringTrimming.EllipsisCharacter };
            SolidBrush captionBrush = backgroundBrush;

            Color borderColor;
            if (isActive && WindowState != FormWindowState.Maximized)
            {
                borderColor = Prototyping.Native.DwmNative.GetColorizationColor(out int colorization, out bool _) == 0
                    ? System.Drawing.Color.FromArgb(colorization)
                    : System.Drawing.Color.Blue;
            }
            else
            {
                borderColor = norratra.HtN.Current.OvcY() ? System.Drawing.Color.Gray : System.Drawing.Color.LightGray;
            }

            graphics.FillRegion(frameBrush, frame);
            graphics.FillRectangle(captionBrush, caption);
            graphics.DrawString(text, font, captionTextBrush, textRect, format);

            if (norratra.HtN.Current.OvcY())
            {
                nxAg.NxAU primaryBorderColor = norratra.HtN.avcn().PrimaryBorderColor;
                Pen separatorPen = new(System.Drawing.Color.FromArgb(primaryBorderColor.rm7e()));
                Point start = new(caption.Left, caption.Bottom);
                Point end = new(caption.Right, start.Y);
                graphics.DrawLine(separatorPen, start, end);
            }

            using (Pen borderPen = new(borderColor))
            {
                graphics.DrawRectangle(borderPen, new Rectangle(0, 0, windowRect.Width - 1, windowRect.Height - 1));
            }
        }

        /// <summary>
        /// The title is painted by OnPaint rather than by the system, so each change must
        /// invalidate the caption strip.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                InvalidateCaption();
            }
        }

        /// <summary>
        /// OnBeforeClosed is raised before the base close handling, and the theme handler is
        /// detached last so that theme changes no longer reach this closed form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            OnBeforeClosed(EventArgs.Empty);
            base.OnClosed(e);
            norratra.HtN.Current.Uvne(OnThemeChanged);
        }

        /// <summary>
        /// When the modal dialog has no focused element reported by Js2G, the first JnP found under
        /// Hs2M receives focus before the base Shown handling.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (ownerState == true)
            {
                ownerState = null;
                jxeJ.ixek.bJRE(Content.VBzK(), true);
            }

            if (dialogInfo.Modal && Host.Js2G() == null)
            {
                GnV.JnP focusable = Wgh.zgc.RTqu<GnV.JnP>(Host.Hs2M());
                if (focusable != null)
                    focusable.Focus();
            }

            base.OnShown(e);
        }

        /// <summary>
        /// After the host content is resized, the first child of Content is stretched from the
        /// origin to Content's full size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateContentSize();
            if (Content == null)
                return;
            ox4y.jx4b child = Wgh.zgc.First<ox4y.jx4b>(Content.Children);
            gxqi.Qxqy rect = Content.Rect;
            global::Quaratia.SizeD size = rect.Size;
            child.Rect = (gxqi.Qxqy) ((global::Geometry.Vector2D) (0.0, 0.0), size);
        }

        public void VTho(GnV.JnP a)
        {
            Host.ksFn(a);
            UpdateContentSize();
        }

        /// <summary>
        /// Sizes the first JnP to ContentRect in unscaled units; a 398x269 content rectangle at
        /// scale 1.25 becomes 318.4x215.2.
        /// </summary>
        private void UpdateContentSize()
        {
            if (Host == null)
                return;
            if (Wgh.zgc.PTqx<GnV.JnP>(Host.Hs2M()))
            {
                GnV.JnP content = Wgh.zgc.First<GnV.JnP>(Host.Hs2M());
                gxqi.Qxqy rect = ContentRect;
                content.Size = rect.Size / ContentScale;
            }
        }

        /// <summary>
        /// The current size and limits are saved unscaled before anything changes. A fixed size
        /// pins Min and Max to the scaled size. Otherwise Max is twice the size and the border
        /// becomes sizable, so 300x200 allows up to 600x400.
        /// </summary>
        public override void PushDialogSize(global::Quaratia.SizeD size, bool fixedSize = true)
        {
            global::Quaratia.SizeD scaled = np5.Epg.hThW(size, dialogInfo.ShowButtons) * ContentScale;
            gxqi.Qxqy rect = Rect;
            dialogSizes.Push((rect.Size / ContentScale, Min / ContentScale, Max / ContentScale));
            hOP.fOl.Lsuk(this, scaled);
            if (fixedSize)
            {
                Min = scaled;
                Max = scaled;
            }
            else
            {
                Min = scaled;
                Max = scaled * 2.0;
                FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        /// <summary>
        /// Does nothing on an empty stack. The last entry is only peeked, so the bottom entry is
        /// never removed and later pops keep restoring it. Equal limits switch the border to
        /// FixedSingle, but nothing here switches it back to Sizable.
        /// </summary>
        public override void PopDialogSize()
        {
            if (Wgh.zgc.IsEmpty(dialogSizes))
                return;

            (global::Quaratia.SizeD size, global::Quaratia.SizeD minimumSize, global::Quaratia.SizeD maximumSize) =
                dialogSizes.Count == 1 ? dialogSizes.Peek() : dialogSizes.Pop();

            Min = minimumSize * ContentScale;
            Max = maximumSize * ContentScale;
            if (Min == Max)
                FormBorderStyle = FormBorderStyle.FixedSingle;
            hOP.fOl.Lsuk(this, size * ContentScale);
        }
    }
}
