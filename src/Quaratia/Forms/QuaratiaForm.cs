/*
 * A borderless main application window that draws its own title bar, quick-action buttons, window
 * buttons, trial badge and border, and handles the Win32 non-client messages itself. Create builds
 * the form and calls Init, which makes the child picture boxes, attaches their paint, click and
 * hover handlers, and lays them out. Each size in the title bar comes from ContentScale, so
 * LayoutTitleBar runs again on DPI changes and theme changes rebuild the shared static brushes.
 * WndProc extends the DWM frame over the whole window, answers hit tests from HitTest and
 * NonClientRegion, and leaves OnPaint to fill the title strip, frame and menu row around
 * ContentRect.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Quaratia;
using Quaratia.Application;
using Quaratia.Application.Settings;
using Quaratia.Client;
using Quaratia.Client.ClientPackages;
using Quaratia.Interfaces.User;
using Quaratia.Model.Common;
using Quaratia.Platform;
using Quaratia.Resources;
using Quaratia.UI;
using Quaratia.Utility;
using Quaratia.Win32Wrapper;
using static Quaratia.Win32Wrapper.User32;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rect = global::Geometry.Rect;
using PointD = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.Forms
{
    /// <summary>
    /// Main window with a custom-drawn caption; the menu strip sits directly under a TitleBarHeight
    /// strip and the editor content fills ContentRect below both.
    /// </summary>
    public class QuaratiaForm : MainFormBase, IMenuHost, INativeWindow, IApplicationWindow, IDisposable
    {
        /// <summary>
        /// The quick or window button under the mouse, or null; set by OnButtonMouseEnter, cleared
        /// by OnButtonMouseLeave, and read by each paint handler through IsHovered.
        /// </summary>
        private PictureBox hoveredButton;
        private ClientShell client;
        private bool isClosed;
        /// <summary>
        /// Menu height seen at the last relayout, so OnMenuStripSizeChanged reacts to height
        /// changes only.
        /// </summary>
        private int lastMenuHeight;
        /// <summary>
        /// These brushes and pens are static, so they are shared by every instance and are all
        /// replaced together by CreateBrushes when the theme colors change.
        /// </summary>
        private static SolidBrush backgroundBrush;
        private static SolidBrush hoverBrush;
        private static Pen foregroundPen;
        private static SolidBrush titleBrush;
        private static SolidBrush primaryBackgroundBrush;
        private static SolidBrush badgeTextBrush;
        private static SolidBrush warningBrush;
        private static SolidBrush expiredBrush;
        private static SolidBrush badgeBackgroundBrush;
        private static Pen badgeBorderPen;
        private static Pen badgeHoverBorderPen;
        /// <summary>
        /// Scaled design sizes in pixels, truncated toward zero; at ContentScale 1.5 the glyph is
        /// 15, the resize border 7 and the title bar 45.
        /// </summary>
        private int GlyphSize { get { return (int)(10 * ContentScale); } }
        private int ResizeBorder { get { return (int)(5 * ContentScale); } }
        private int TitleBarHeight { get { return (int)(30 * ContentScale); } }
        /// <summary>
        /// Zero when there is no menu strip, so ContentRect and InvalidateTitleBar still work
        /// without one.
        /// </summary>
        private int MenuHeight { get { return MainMenuStrip is null ? 0 : MainMenuStrip.Height; } }
        private PictureBox logoButton;
        private PictureBox saveButton;
        private PictureBox undoButton;
        private PictureBox redoButton;
        private Panel windowButtonsPanel;
        private PictureBox minimizeButton;
        private PictureBox maximizeButton;
        private PictureBox closeButton;
        private PictureBox trialBadge;
        /// <summary>
        /// Backing stores for the SaveClicked, UndoClicked and RedoClicked events below.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent saveClicked = new global::pIyO.SimpleWeakEvent();
        private readonly global::pIyO.SimpleWeakEvent undoClicked = new global::pIyO.SimpleWeakEvent();
        private readonly global::pIyO.SimpleWeakEvent redoClicked = new global::pIyO.SimpleWeakEvent();
        /// <summary>
        /// When true, SetBoundsCore ignores the requested bounds and reapplies RestoreBounds
        /// instead.
        /// </summary>
        private bool deferBoundsUpdate;
        /// <summary>
        /// Set through SetAdjustingMaximizedBounds and checked by OnResize before it insets a newly
        /// maximized window.
        /// </summary>
        private bool adjustingMaximizedBounds;
        /// <summary>
        /// Window state recorded at the end of each OnResize, used to detect the change into
        /// Maximized.
        /// </summary>
        private FormWindowState lastWindowState;

        MenuDecorator IMenuHost.MenuDecorator
        {
            get { return base.MenuDecorator; }
        }

        /// <summary>
        /// Maps the diagram editor's MapScreen rectangle through the editor's DesignTransform and
        /// scales its size by ContentScale; returns Rect.Empty when there is no client or the
        /// editor has no Host.
        /// </summary>
        public override Rect EditorRect
        {
            get
            {
                if (Client != null)
                {
                    EditorControl host = (EditorControl)Client.DiagramEditor;
                    Rect rect = host.MapScreen;
                    if (host.Host != null)
                    {
                        rect.Location = host.DesignTransform(rect.Location);
                        rect.Size *= ContentScale;
                        return rect;
                    }
                }
                return Rect.Empty;
            }
        }
    
        public ClientShell Client
        {
            get { return client; }
            set { client = value; }
        }

        public bool IsClosed { get { return isClosed; } set { isClosed = value; } }

        /// <summary>
        /// Searches in a fixed order: the active host's content control, then a WidgetEditor's
        /// preview browser control, then the active host itself, returning the first that satisfies
        /// condition, or null. Client must be set, since Client.ActiveHost is read without a null
        /// check.
        /// </summary>
        public object GetControlFromActiveHost(Condition<object> condition)
        {
            if (condition(Client.ActiveHost?.Content?.Control))
                return Client.ActiveHost?.Content?.Control;
            if ((object)Client.ActiveHost?.Content?.Control is WidgetEditor widgetEditor && widgetEditor.PreviewBrowser != null)
            {
                var control = widgetEditor.PreviewBrowser.BrowserControl;
                if (condition(control))
                    return control;
            }
            return condition(Client.ActiveHost) ? Client.ActiveHost : null;
        }

        /// <summary>
        /// MainMenuStrip must already exist when the base constructor returns, because its
        /// SizeChanged event is hooked here.
        /// </summary>
        public QuaratiaForm(WindowExStyles? styles = null) : base(styles)
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.White;
            MainMenuStrip.SizeChanged += OnMenuStripSizeChanged;
        }

        /// <summary>
        /// ContentRect and the painted frame depend on MenuHeight, so a change in menu height
        /// replays OnSizeChanged to relayout the content; width-only changes are ignored.
        /// </summary>
        private void OnMenuStripSizeChanged(object sender, EventArgs e)
        {
            if (lastMenuHeight == MenuHeight)
                return;
            lastMenuHeight = MenuHeight;
            OnSizeChanged(e);
        }
        /// <summary>
        /// Unhooks the menu strip handler attached in the constructor before the base class
        /// disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (MainMenuStrip != null)
            {
                MainMenuStrip.SizeChanged -= OnMenuStripSizeChanged;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Runs on ClientApplication.ColorsChanged: brushes first, then the images that depend on
        /// the dark-theme flag, then repaints the window buttons, badge and form.
        /// </summary>
        private void OnColorsChanged(object sender, EventArgs e)
        {
            CreateBrushes();
            UpdateButtonImages();
            UpdateButtonBackgrounds();
            minimizeButton.Invalidate();
            maximizeButton.Invalidate();
            closeButton.Invalidate();
            trialBadge.Invalidate();
            Invalidate();
        }

        /// <summary>
        /// Each color property converts a ClientApplication theme color to a System.Drawing color
        /// through its ARGB integer, so it always reflects the current theme.
        /// </summary>
        private static Color BackgroundColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.TitleBarBackgroundColor.ToArgb()); }
        }
        private static Color ButtonHoverColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.TitleBarHoverColor.ToArgb()); }
        }
        private static Color ForegroundColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.TitleBarForegroundColor.ToArgb()); }
        }
        private static Color TitleColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.TitleBarTextColor.ToArgb()); }
        }
        private static Color PrimaryBackgroundColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.PrimaryBackgroundColor.ToArgb()); }
        }
        private static Color BadgeBackgroundColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.BadgeBackgroundColor.ToArgb()); }
        }
        private static Color ButtonBorderColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.ButtonBorderColor.ToArgb()); }
        }
        private static Color ButtonMouseOverBorderColor
        {
            get { return Color.FromArgb(ClientApplication.Colors.ButtonMouseOverBorderColor.ToArgb()); }
        }

        /// <summary>
        /// Replaces all eleven shared brushes and pens; the badge text and expired colors switch on
        /// IsDarkTheme, while the warning color is fixed.
        /// </summary>
        private static void CreateBrushes()
        {
            backgroundBrush = new SolidBrush(BackgroundColor);
            hoverBrush = new SolidBrush(ButtonHoverColor);
            foregroundPen = new Pen(ForegroundColor);
            titleBrush = new SolidBrush(TitleColor);
            primaryBackgroundBrush = new SolidBrush(PrimaryBackgroundColor);
            badgeTextBrush = new SolidBrush(DrawingConvert.ToColor(ClientApplication.Current.IsDarkTheme ? Color32.White : Color32.Charcoal));
            warningBrush = new SolidBrush(DrawingConvert.ToColor(Color32.FromArgb(0xFFFFCF25u)));
            expiredBrush = new SolidBrush(DrawingConvert.ToColor(ClientApplication.Current.IsDarkTheme ? Color32.FromArgb(0xFFFE5E48u) : Color32.FromArgb(0xFFD83C19u)));
            badgeBackgroundBrush = new SolidBrush(BadgeBackgroundColor);
            badgeBorderPen = new Pen(ButtonBorderColor);
            badgeHoverBorderPen = new Pen(ButtonMouseOverBorderColor);
        }
        /// <summary>
        /// The caption is cast to string, so a non-string caption throws. The minimum size is 640
        /// by 480 times ContentScale, and Init is called with show set to false, so the caller
        /// decides when to show the form.
        /// </summary>
        public static QuaratiaForm Create(object caption, WindowExStyles? styles = null)
        {
            QuaratiaForm form = new QuaratiaForm(styles);
            form.Text = (string)caption;
            form.MinimumSize = DrawingConvert.ToSize(new SizeD(640, 480) * form.ContentScale);
            form.Init(false);
            return form;
        }
        /// <summary>
        /// Returns early until Init has created the buttons, because OnDpiChanged can reach this
        /// first. Images are rebuilt before their faded copies, which are derived from them.
        /// </summary>
        private void LayoutTitleBar()
        {
            if (logoButton is null)
                return;
            UpdateButtonImages();
            UpdateButtonBackgrounds();
            LayoutQuickButtons();
            LayoutWindowButtons();
            LayoutMenuStrip();
        }

        /// <summary>
        /// The logo is rendered without theme mapping, so only the save, undo and redo icons follow
        /// the dark theme.
        /// </summary>
        private void UpdateButtonImages()
        {
            logoButton.Image = RenderImage(ButtonImages.rp_logo, false);
            saveButton.Image = RenderImage(ButtonImages.save_tiny);
            undoButton.Image = RenderImage(ButtonImages.undo_tiny);
            redoButton.Image = RenderImage(ButtonImages.redo_tiny);
        }
        /// <summary>
        /// Rasterizes a BoundImage to a PNG-backed Image at the current scale; SVG images are drawn
        /// through RenderedSvg.Render, other images through ink.DrawImage.
        /// </summary>
        private Image RenderImage(BoundImage image, bool applyTheme = true)
        {
            var scaledSize = image.Size * ContentScale;
            // The scaled size is capped at 16 by 16 design pixels; a 24 by 24 image at scale 1.5
            // becomes 36 by 36, then is clamped to 24 by 24.
            var size = scaledSize.Clamp(new SizeD(0, 0), new SizeD(16 * ContentScale, 16 * ContentScale));
            // The ink surface is one pixel larger than the image size in each direction.
            var ink = InkRenderer.CreateInk(RenderContext.Default, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, size + 1, true);
            var svg = image as RenderedSvg;
            if (svg == null)
            {
                ink.DrawImage(image, new Rect(0, 0, size));
                using (Stream stream = InkRenderer.Finish(RenderContext.Default, ink).Encode(AxImageFormat.Png, false))
                {
                    var result = Image.FromStream(stream);
                    return result;
                }
            }

            // In the dark theme every fill of the SVG is mapped to one fixed light color; in the
            // light theme fills are kept as they are.
            if (applyTheme)
            {
                svg.MapColors(fill => ClientApplication.Current.IsDarkTheme ? Color32.FromArgb(0xFFECECECu).ToFill() : fill);
            }
            svg.Render(ink, size);
            return Image.FromStream(InkRenderer.Finish(RenderContext.Default, ink).Encode(AxImageFormat.Png, false));
        }

        /// <summary>
        /// The faded copies go into BackgroundImage, which PaintQuickButton shows instead of Image
        /// while a button is hovered.
        /// </summary>
        private void UpdateButtonBackgrounds()
        {
            logoButton.BackgroundImage = CreateFadedImage(logoButton.Image);
            saveButton.BackgroundImage = CreateFadedImage(saveButton.Image);
            undoButton.BackgroundImage = CreateFadedImage(undoButton.Image);
            redoButton.BackgroundImage = CreateFadedImage(redoButton.Image);
        }
        /// <summary>
        /// Redraws the image into a new bitmap of the same size with its alpha multiplied by 0.6 in
        /// the light theme or 0.9 in the dark theme.
        /// </summary>
        private Image CreateFadedImage(Image image)
        {
            var tiBitmap = new Bitmap(image.Width, image.Height);
            float opacity = ClientApplication.Current.IsDarkTheme ? 0.9f : 0.6f;
            using (Graphics gpTi = Graphics.FromImage(tiBitmap))
            {
                // Matrix33 is the alpha-to-alpha entry of the GDI+ color matrix, so only
                // transparency changes and the RGB values are kept.
                ColorMatrix matrix = new ColorMatrix()
                {
                    Matrix33 = opacity
                };
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                gpTi.DrawImage(image, new Rectangle(0, 0, tiBitmap.Width, tiBitmap.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return tiBitmap;
        }
        /// <summary>
        /// All four quick buttons are 20 by 20 scaled pixels, 6 pixels from the top. At scale 1 the
        /// logo spans 14 to 34, save 59 to 79, undo 94 to 114 and redo 129 to 149.
        /// </summary>
        private void LayoutQuickButtons()
        {
            if (logoButton is null)
                return;
            int top = (int)(6 * ContentScale);
            int logoSpacing = (int)(25 * ContentScale);
            int spacing = (int)(15 * ContentScale);
            int d = (int)(20 * ContentScale);
            logoButton.Top = saveButton.Top = undoButton.Top = redoButton.Top = top;
            logoButton.Size = saveButton.Size = undoButton.Size = redoButton.Size = new Size(d, d);

            // Up to scale 1.25 the logo is one design pixel further right: 14 at scale 1, but 19
            // at scale 1.5 (13 times 1.5, truncated).
            logoButton.Left = (int)((13 + (ContentScale > 1.25 ? 0 : 1)) * ContentScale);
            saveButton.Left = logoButton.Right + logoSpacing;
            undoButton.Left = saveButton.Right + spacing;
            redoButton.Left = undoButton.Right + spacing;
        }
        /// <summary>
        /// Each window button is one and a half title-bar heights wide and one pixel shorter than
        /// the title bar; at scale 1 that is 45 by 29, making a 135 pixel wide panel.
        /// </summary>
        private void LayoutWindowButtons()
        {
            if (minimizeButton is null)
                return;
            int height = TitleBarHeight - 1;
            int width = (int)(1.5 * TitleBarHeight);
            var size = new Size(width, height);
            minimizeButton.Size = maximizeButton.Size = closeButton.Size = size;
            windowButtonsPanel.Width = width * 3;
            windowButtonsPanel.Height = height;
            minimizeButton.Left = 0;
            maximizeButton.Left = minimizeButton.Right;
            closeButton.Left = maximizeButton.Right;
            // The panel sits one pixel inside the right edge, and its right anchor keeps it there
            // on resize; the trial badge is placed 25 scaled pixels to its left.
            windowButtonsPanel.Left = Width - windowButtonsPanel.Width - 1;
            double scale = ContentScale;
            trialBadge.Size = new Size((int)(114 * scale), (int)(20 * scale));
            trialBadge.Top = (int)(5 * scale);
            trialBadge.Left = windowButtonsPanel.Left - trialBadge.Width - (int)(25 * scale);
        }

        /// <summary>
        /// Places the menu strip directly below the title bar, one pixel in from each side edge.
        /// </summary>
        private void LayoutMenuStrip()
        {
            if (MainMenuStrip is null)
                return;
            MainMenuStrip.Top = TitleBarHeight;
            MainMenuStrip.Width = Width - 2;
        }
        /// <summary>
        /// Base initialization runs first so MainMenuStrip and Content exist; the brushes must
        /// exist before the buttons are painted.
        /// </summary>
        public override void Init(bool show, SizeD? scaledSizeToMaintain = null)
        {
            base.Init(show, scaledSizeToMaintain);
            ClientApplication.Current.ColorsChanged += OnColorsChanged;
            CreateBrushes();
            logoButton = new PictureBox()
            {
                BackColor = BackgroundColor,
                ForeColor = BackgroundColor
            };
            logoButton.Click += OnLogoClick;
            logoButton.DoubleClick += OnLogoDoubleClick;
            logoButton.Paint += PaintQuickButton;
            saveButton = new PictureBox()
            {
                BackColor = BackgroundColor,
                ForeColor = BackgroundColor
            };
            saveButton.Click += OnSaveClick;
            saveButton.Paint += PaintQuickButton;
            undoButton = new PictureBox()
            {
                BackColor = BackgroundColor,
                ForeColor = BackgroundColor
            };
            undoButton.Click += OnUndoClick;
            undoButton.Paint += PaintQuickButton;
            redoButton = new PictureBox()
            {
                BackColor = BackgroundColor,
                ForeColor = BackgroundColor
            };
            redoButton.Click += OnRedoClick;
            redoButton.Paint += PaintQuickButton;


            // The quick buttons are added straight to the form; the window buttons go into
            // windowButtonsPanel so they move together with its right anchor.
            Controls.AddRange(new Control[] { logoButton, saveButton, undoButton, redoButton });

            ShowIcon = false;
            minimizeButton = new PictureBox()
            {
                Top = 0
            };
            minimizeButton.Paint += PaintMinimizeButton;
            minimizeButton.Click += OnMinimizeClick;
            maximizeButton = new PictureBox()
            {
                Top = 0
            };
            maximizeButton.Paint += PaintMaximizeButton;
            maximizeButton.Click += OnMaximizeClick;
            closeButton = new PictureBox()
            {
                Top = 0
            };
            closeButton.Paint += PaintCloseButton;
            closeButton.Click += OnCloseClick;
            windowButtonsPanel = new Panel() { Anchor = AnchorStyles.Top | AnchorStyles.Right, Top = 1 };
            trialBadge = new PictureBox() { Anchor = AnchorStyles.Top | AnchorStyles.Right, Visible = false };
            trialBadge.Paint += PaintTrialBadge;
            trialBadge.Click += OnTrialBadgeClick;

            // The logo is left out of this list, so it never becomes hoveredButton and always
            // shows its normal image.
            var controls = new PictureBox[] { saveButton, undoButton, redoButton, closeButton, maximizeButton, minimizeButton, trialBadge };
            foreach (var c in controls)
            {
                c.MouseEnter += OnButtonMouseEnter;
                c.MouseLeave += OnButtonMouseLeave;
            }


            windowButtonsPanel.Controls.AddRange(new Control[] { closeButton, maximizeButton, minimizeButton });
            Controls.Add(windowButtonsPanel);
            Controls.Add(trialBadge);

            MainMenuStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            MainMenuStrip.BackColor = Color.Transparent;
            Controls.Add(MainMenuStrip);
            // Layout runs only after every control exists, since LayoutTitleBar and its helpers
            // return early on null buttons.
            LayoutTitleBar();

            Content.TitleBar = new TitleBarContent(this);
        }

        /// <summary>
        /// Only the entered button is repainted here; the previous one is repainted by its own
        /// MouseLeave.
        /// </summary>
        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            hoveredButton = (PictureBox)sender;
            hoveredButton.Invalidate();
        }
        /// <summary>
        /// Repaints both the remembered hovered button and the sender before clearing the field, so
        /// neither keeps a stale hover look.
        /// </summary>
        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            var pb = hoveredButton;
            if (pb != null)
                pb.Invalidate();
            ((PictureBox)sender).Invalidate();
            hoveredButton = null;
        }
        /// <summary>
        /// Fills with the title-bar background, then centers either the faded hover image or the
        /// normal image inside the box.
        /// </summary>
        private void PaintQuickButton(object sender, PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var pb = (PictureBox)sender;
            graphics.FillRectangle(backgroundBrush, e.ClipRectangle);

            Image image = IsHovered(pb) ? pb.BackgroundImage : pb.Image;
            Point loc = new Point((pb.Width - image.Width) / 2, (pb.Height - image.Height) / 2);
            graphics.DrawImage(image, loc);
        }
        private bool IsHovered(PictureBox pb) => hoveredButton == pb;
        /// <summary>
        /// The X glyph is the two diagonals of a GlyphSize square centered in the button; when
        /// hovered it uses the hover fill and a white pen.
        /// </summary>
        private void PaintCloseButton(object sender, PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var pb = (PictureBox)sender;
            bool hovered = IsHovered(pb);
            var brush = hovered ? hoverBrush : backgroundBrush;
            graphics.FillRectangle(brush, e.ClipRectangle);
            Pen pen = hovered ? Pens.White : foregroundPen;
            // Despite its name this is the top-left corner of the glyph square; at scale 1 in a 45
            // by 29 button it is (17, 9), with the opposite corner at (27, 19).
            var center = new Point((pb.Width - GlyphSize) / 2, (pb.Height - GlyphSize) / 2);
            var xend = new Point(center.X + GlyphSize, center.Y + GlyphSize);

            var b = new Point(xend.X, center.Y);
            var a = new Point(center.X, xend.Y);
            graphics.DrawLine(pen, center, xend);
            graphics.DrawLine(pen, a, b);
        }
        /// <summary>
        /// Draws one square while the window is Normal, and two overlapping offset squares in any
        /// other state.
        /// </summary>
        private void PaintMaximizeButton(object sender, PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var pb = (PictureBox)sender;
            bool hovered = IsHovered(pb);
            var brush = hovered ? hoverBrush : backgroundBrush;
            graphics.FillRectangle(brush, e.ClipRectangle);
            Rectangle rect = new Rectangle();
            rect.X = (pb.Width - GlyphSize) / 2;
            rect.Y = (pb.Height - GlyphSize) / 2;
            rect.Width = GlyphSize;
            rect.Height = GlyphSize;
            Pen pen = hovered ? Pens.White : foregroundPen;

            // WindowState is read at paint time, so OnResize must repaint the panel after the
            // state changes.
            if (WindowState == FormWindowState.Normal)
            {
                graphics.DrawRectangle(pen, rect);
                return;
            }

            // Both squares are two pixels smaller than the glyph; the back one is shifted right
            // and the front one down, and the front is filled first so it hides the back square's
            // lines where they overlap.
            Rectangle frontRect = rect;
            frontRect.Width -= 2;
            frontRect.Height -= 2;
            Rectangle backRect = frontRect;
            frontRect.Y += 2;
            backRect.X += 2;
            graphics.DrawRectangle(pen, backRect);
            graphics.FillRectangle(brush, frontRect);
            graphics.DrawRectangle(pen, frontRect);
        }
        /// <summary>
        /// A horizontal line GlyphSize long at the vertical middle of the button.
        /// </summary>
        private void PaintMinimizeButton(object sender, PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var pb = (PictureBox)sender;
            bool hovered = IsHovered(pb);
            var brush = hovered ? hoverBrush : backgroundBrush;
            graphics.FillRectangle(brush, e.ClipRectangle);
            Pen pen = hovered ? Pens.White : foregroundPen;
            var start = new Point((pb.Width - GlyphSize) / 2, pb.Height / 2);
            var end = new Point(start.X + GlyphSize, start.Y);
            graphics.DrawLine(pen, start, end);
        }

        /// <summary>
        /// Posts a message to the form's own handle instead of closing directly, so closing goes
        /// through the window's normal message handling.
        /// </summary>
        private void OnCloseClick(object sender, EventArgs e)
        {
            NativeMethods.PostMessage(Handle, 0x10, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// Toggles between Maximized and Normal; a minimized window goes to Maximized.
        /// </summary>
        private void OnMaximizeClick(object sender, EventArgs e)
        {
            WindowState = WindowState != FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
        }
        private void OnMinimizeClick(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Math.Round uses round-half-to-even, so 12.5 days shows as 12 and 12.6 as 13.
        /// </summary>
        public string TrialDaysText { get { return ((int)Math.Round(TrialDays)).ToString(); } }
        /// <summary>
        /// Unchanged values are ignored. The badge stays hidden only while the value is
        /// double.MinValue; any other value shows it.
        /// </summary>
        public override double TrialDays
        {
            get { return base.TrialDays; }
            set
            {
                if (value == TrialDays)
                    return;
                base.TrialDays = value;
                trialBadge.Visible = value > double.MinValue;
                trialBadge.Invalidate();
            }
        }
        /// <summary>
        /// Paints a rounded badge (corner radius 3) whose text and dot depend on TrialDays: above
        /// 10 the day count, below 0 an expired message, otherwise a soon-to-expire message.
        /// </summary>
        private void PaintTrialBadge(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            Rectangle b = trialBadge.DisplayRectangle;

            // The border shape's line and cubic segments are converted into a GraphicsPath so GDI+
            // can fill and stroke the rounded outline.
            var badgeShape = BorderShape.Create(DrawingConvert.ToRect(b), 3, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
            GraphicsPath path = new GraphicsPath();
            foreach (var segment in badgeShape.Segments)
            {
                switch (segment)
                {
                    case BorderShape.LineSegment line:
                        path.AddLine(DrawingConvert.ToPoint(line.Start), DrawingConvert.ToPoint(line.End));
                        break;
                    case BorderShape.CubicSegment cubic:
                        var c = cubic.ControlPoints;
                        path.AddBezier(DrawingConvert.ToPoint(c[0]), DrawingConvert.ToPoint(c[1]), DrawingConvert.ToPoint(c[2]), DrawingConvert.ToPoint(c[3]));
                        break;
                }
            }

            PictureBox shape = (PictureBox)sender;
            bool hovered = IsHovered(shape);
            SolidBrush bg = badgeBackgroundBrush;

            // The full box is filled with the title-bar color first so the corners outside the
            // rounded path blend into the title bar.
            g.FillRectangle(backgroundBrush, b);
            g.FillPath(bg, path);
            Pen pen = hovered ? badgeHoverBorderPen : badgeBorderPen;
            g.DrawPath(pen, path);


            // The dot sits at x 15 for an expired trial and at x 6 when days remain, matching the
            // text offsets chosen below.
            if (TrialDays < 10)
            {
                SolidBrush dotBrush = TrialDays < 0 ? expiredBrush : warningBrush;
                g.FillEllipse(dotBrush, new Rectangle(TrialDays < 0 ? 15 : 6, 5, 9, 9));
            }

            // With 23.4 days left this gives "23 days left in trial"; with -1 it gives "Trial
            // expired".
            string text = TrialDays > 10 ? $"{TrialDaysText} days left in trial" : TrialDays < 0 ? "Trial expired" : "Trial Expires Soon";
            var sFont = GetFont(BadgeFontSize);
            var sSize = g.MeasureString(text, sFont);

            // The text area starts after the dot: 10 pixels in for expired, 16 for expiring soon,
            // or the whole badge when no dot is drawn.
            Rectangle r = TrialDays > 10 ? b : TrialDays < 0 ? new Rectangle(10, 0, b.Width - 11, b.Height - 1) : new Rectangle(16, 0, b.Width - 17, b.Height - 1);

            PointF location = new PointF((r.Width - sSize.Width) / 2f + r.X, (r.Height - sSize.Height) / 2f + 1);
            var rectF = new RectangleF(location, new SizeF(sSize.Width, sSize.Height));
            StringFormat sf = new StringFormat();
            sf.Trimming = StringTrimming.EllipsisCharacter;
            var fontBrush = TrialDays < 0 ? expiredBrush : badgeTextBrush;

            // The day-count part is drawn with the title brush and the rest follows at the
            // measured width of that part with the normal badge brush.
            if (TrialDays > 10)
            {
                var boldText = TrialDaysText + " days";
                g.DrawString(boldText, sFont, titleBrush, rectF, sf);
                var measure = g.MeasureString(boldText, sFont);
                g.DrawString(" left in trial", sFont, fontBrush, new RectangleF(rectF.X + measure.Width, rectF.Y, rectF.Width, rectF.Height), sf);
            }
            else
            {
                g.DrawString(text, sFont, fontBrush, rectF, sf);
            }
        }
        private void OnTrialBadgeClick(object sender, EventArgs e)
        {
            Client.Commands.ManageLicenseKey.Info.Value = true;
        }
        /// <summary>
        /// Shows the window's system menu just below and right of the cursor; the code treats the
        /// return value as the chosen command id, with zero meaning nothing was chosen, and sends
        /// that id back to the window.
        /// </summary>
        private void OnLogoClick(object sender, EventArgs e)
        {
            var draw = Cursor.Position;
            int command = NativeMethods.TrackPopupMenu(NativeMethods.GetSystemMenu(Handle, false), 256U,
                                                      draw.X + 1, draw.Y + 1, Handle, IntPtr.Zero);
            if (command == 0)
                return;
            NativeMethods.SendMessage(Handle, 0x112, (IntPtr)command, IntPtr.Zero);
        }
        /// <summary>
        /// Sends one fixed command id to the window through the same message used by OnLogoClick,
        /// without showing the menu.
        /// </summary>
        private void OnLogoDoubleClick(object sender, EventArgs e)
        {
            NativeMethods.SendMessage(Handle, 0x112, (IntPtr)61536, IntPtr.Zero);
        }
        /// <summary>
        /// Handlers are kept in a pIyO.SimpleWeakEvent and are raised with the form as sender
        /// rather than the clicked picture box.
        /// </summary>
        public event EventHandler SaveClicked
        {
            add { saveClicked.Add(value, true); }
            remove { saveClicked.Remove(value); }
        }
        private void OnSaveClick(object sender, EventArgs e)
        {
            saveClicked.Invoke(this, e);
        }
        public event EventHandler UndoClicked
        {
            add { undoClicked.Add(value, true); }
            remove { undoClicked.Remove(value); }
        }
        private void OnUndoClick(object sender, EventArgs e)
        {
            undoClicked.Invoke(this, e);
        }
        public event EventHandler RedoClicked
        {
            add { redoClicked.Add(value, true); }
            remove { redoClicked.Remove(value); }
        }
        private void OnRedoClick(object sender, EventArgs e)
        {
            redoClicked.Invoke(this, e);
        }

        /// <summary>
        /// Insets the base rectangle by one pixel on the left, right and bottom, and by the title
        /// bar plus menu height at the top; a base of (0, 0, 800, 600) with a 24 pixel menu at
        /// scale 1 gives (1, 54, 798, 515).
        /// </summary>
        public override Rect ContentRect
        {
            get
            {
                Rect nrTemp = base.ContentRect;
                return new Rect(nrTemp.X + 1, nrTemp.Top + TitleBarHeight + MenuHeight, nrTemp.Width - 2, nrTemp.Height - TitleBarHeight - MenuHeight - 1);
            }
        }

        /// <summary>
        /// Maps a screen point to a hit-test code. Points inside the inner rectangle of
        /// NonClientRegion are client area; the rest are looked up in HitTestTable by band.
        /// </summary>
        private HitTestResult HitTest(IntPtr lParam)
        {
            LParamHelper.Split(lParam, out int y, out int x);

            // The region is rebuilt from the current window rectangle on every call.
            if (!NonClientRegion.IsVisible(x, y))
                return HitTestResult.HTCLIENT;

            NativeRect windowRect;
            NativeMethods.GetWindowRect(Handle, out windowRect);

            // Rows: 0 top resize border, 1 caption band, 2 body, 3 bottom border. The top-border
            // test runs first, so the top ResizeBorder pixels of the caption still count as row 0.
            int row = 2;
            int column = 1;
            if (y <= windowRect.Top + ResizeBorder)
                row = 0;
            else if (y <= windowRect.Top + TitleBarHeight)
                row = 1;
            else if (y >= windowRect.Bottom - ResizeBorder)
                row = 3;

            // Columns: 0 left border, 1 middle, 2 right border.
            if (x <= windowRect.Left + ResizeBorder)
                column = 0;
            else if (x >= windowRect.Right - ResizeBorder)
                column = 2;
            return HitTestTable[row][column];

        }
        /// <summary>
        /// While deferBoundsUpdate is set, every bounds request is replaced by RestoreBounds with
        /// all four components specified.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (deferBoundsUpdate)
            {
                var b = RestoreBounds;
                base.SetBoundsCore(b.X, b.Y, b.Width, b.Height, BoundsSpecified.X | BoundsSpecified.Y | BoundsSpecified.Width | BoundsSpecified.Height);
                return;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
        /// <summary>
        /// The frame is drawn by the form itself on top of a DWM frame that covers the whole
        /// window; each case below either answers a message itself and returns, or falls through to
        /// the base procedure.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            var message = (WM)m.Msg;
            switch (message)
            {
                // RedrawFrame makes Windows recalculate the frame right after creation; margins of
                // -1 extend the DWM frame over the entire client area.
                case WM.CREATE:
                    RedrawFrame();
                    var margins = new Margins(-1, -1, -1, -1);
                    DwmApi.DwmExtendFrameIntoClientArea(Handle, ref margins);
                    break;
                // Reporting the background as erased stops Windows from erasing it before OnPaint
                // draws, which avoids flicker.
                case WM.ERASEBKGND:
                    m.Result = new IntPtr(1);
                    return;
                // The base processing is wrapped in a FlagScope given SetDeferBoundsUpdate and
                // false, the flag that SetBoundsCore checks.
                case WM.WINDOWPOSCHANGED:
                    using (FlagScope.Set(new ugr.Callback<bool>(SetDeferBoundsUpdate), false))
                    {
                        base.WndProc(ref m);
                    }
                    return;
                // The point is tested against the menu strip row, widened to the right by the form
                // width so the empty space beside the menus counts too; a hit there shows the
                // title-bar context menu, anything else goes to the default handling.
                case WM.CONTEXTMENU:
                    {
                        LParamHelper.Split(m.LParam, out int y, out int x);
                        var point = new Point(x, y);
                        point = MainMenuStrip.PointToClient(point);
                        var r = MainMenuStrip.ClientRectangle;
                        r.Width += Width;
                        if (r.Contains(point))
                        {
                            var shell = (IContextMenuHost)(object)Client;
                            shell.ShowContextMenu(shell.Menus.TitleBar.ContextMenu, new PointD(x, y));
                            return;
                        }
                        break;
                    }
                // With a nonzero wParam the default frame calculation is skipped, so the client
                // area keeps the full window rectangle and no standard border is reserved.
                case WM.NCCALCSIZE:
                    if (m.WParam.ToInt64() != 0)
                        return;
                    break;
                // DWM gets the first chance to answer the hit test; then the form's own bands
                // apply, and HTNOWHERE falls through to the base procedure.
                case WM.NCHITTEST:
                    if (DwmApi.DwmDefWindowProc(Handle, (uint)m.Msg, m.WParam, m.LParam, out IntPtr dwmResult))
                    {
                        m.Result = dwmResult;
                        return;
                    }
                    var hit = HitTest(m.LParam);
                    if (hit != HitTestResult.HTNOWHERE)
                    {
                        m.Result = (IntPtr)(int)hit;
                        return;
                    }
                    break;
                // With desktop composition on, default non-client painting is suppressed because
                // OnPaint draws the frame.
                case WM.NCPAINT:
                    if (Dwm.IsCompositionEnabled)
                        return;
                    break;
                // Repaints so an accent-colored border picks up the new colorization, then lets
                // the base procedure see the message.
                case WM.DWMCOLORIZATIONCOLORCHANGED:
                    Invalidate();
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Every title-bar size depends on ContentScale, so the buttons are laid out again before
        /// the client and the form are redrawn.
        /// </summary>
        protected override void OnDpiChanged(float newDpi)
        {
            base.OnDpiChanged(newDpi);
            LayoutTitleBar();

            if (Client != null)
            {
                ((IRedrawable)(object)Client).Redraw();
            }

            Invalidate();
        }

        /// <summary>
        /// The window rectangle in screen coordinates minus an inner rectangle, leaving the resize
        /// border on all sides plus a caption band TitleBarHeight + ResizeBorder tall at the top.
        /// For an 800 by 600 window at (100, 100) at scale 1, the excluded rectangle is (105, 135,
        /// 790, 560).
        /// </summary>
        public Region NonClientRegion
        {
            get
            {
                NativeRect p;
                NativeMethods.GetWindowRect(Handle, out p);

                Rectangle windowRect = new Rectangle();
                windowRect.X = p.Left;
                windowRect.Y = p.Top;
                windowRect.Width = p.Width;
                windowRect.Height = p.Height;
                Region region = new Region(windowRect);

                Rectangle cRect = windowRect;
                cRect.Width -= ResizeBorder * 2;
                cRect.Height -= TitleBarHeight + ResizeBorder * 2;
                cRect.X += ResizeBorder;
                cRect.Y += TitleBarHeight + ResizeBorder;
                region.Exclude(cRect);

                return region;
            }
        }

        /// <summary>
        /// Reapplies the current window rectangle with SWP_DRAWFRAME, so the size stays the same
        /// but Windows recalculates and redraws the frame.
        /// </summary>
        private void RedrawFrame()
        {
            NativeMethods.GetWindowRect(Handle, out NativeRect winPos);
            NativeMethods.SetWindowPos(Handle, IntPtr.Zero, winPos.Left,
                                            winPos.Top, winPos.Width, winPos.Height, WindowPositionFlags.SWP_DRAWFRAME);
        }
        /// <summary>
        /// A frameless window maximizes beyond the screen edges by its border size, so on entering
        /// Maximized the window is moved in and shrunk on every side.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (WindowState == FormWindowState.Maximized && lastWindowState != FormWindowState.Maximized)
            {
                if (!adjustingMaximizedBounds)
                {
                    using (FlagScope.Set(new ugr.Callback<bool>(SetAdjustingMaximizedBounds), adjustingMaximizedBounds))
                    {
                        // At scale 1 the inset is 8 pixels, at 1.5 it is ceil(12 - 1.5) = 11, and
                        // at 2 it is ceil(16 - 3) = 13; the height loses one more pixel.
                        int borderSize = (int)Math.Ceiling((8 * ContentScale) - 3 * (ContentScale - 1));
                        NativeMethods.GetWindowRect(Handle, out NativeRect winPos);

                        NativeMethods.SetWindowPos(Handle, IntPtr.Zero, winPos.Left + borderSize, winPos.Top + borderSize,
                            winPos.Width - borderSize * 2, winPos.Height - borderSize * 2 - 1, default(WindowPositionFlags));
                    }
                }
                windowButtonsPanel?.Invalidate(true);
            }
            // Coming from a non-maximized state only the title strip is repainted; coming from
            // Maximized the whole form is.
            if (lastWindowState != FormWindowState.Maximized)
                InvalidateTitleBar();
            else Invalidate();
            base.OnResize(e);
            // Recorded after the base handler so the next resize compares against this state.
            lastWindowState = WindowState;
        }

        /// <summary>
        /// Child controls are repainted along with the form only when composition is enabled.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            this.Invalidate(Dwm.IsCompositionEnabled);
        }
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            this.Invalidate(Dwm.IsCompositionEnabled);
        }
        /// <summary>
        /// Invalidates, in client coordinates, the top strip covering the title bar and menu across
        /// the full window width, without erasing the background.
        /// </summary>
        private void InvalidateTitleBar()
        {
            NativeRect frame;
            NativeMethods.GetWindowRect(Handle, out frame);
            NativeRect titleBar = new NativeRect();
            titleBar.Top = 0;
            titleBar.Left = 0;
            titleBar.Width = frame.Width;
            titleBar.Height = TitleBarHeight + MenuHeight;
            NativeMethods.InvalidateRect(Handle, ref titleBar, false);
        }

        /// <summary>
        /// Paints, in order: the frame and menu row outside the title bar and content, the title
        /// strip, the caption, the separator, an optional dark-theme line under the title bar, and
        /// a one-pixel border.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (IsClosed) // we're in the process of closing
                return;

            Graphics graphics = e.Graphics;
            NativeMethods.GetWindowRect(Handle, out NativeRect winPos);

            // The region left after excluding the title strip and ContentRect is the side and
            // bottom border plus the menu strip row, which gets the primary background.
            var windowRegion = new Region(Rectangle.FromLTRB(0, 0, winPos.Width, winPos.Height));
            var titleRect = new Rectangle();
            titleRect.Location = new Point(0, 0);
            titleRect.Width = winPos.Width;
            titleRect.Height = TitleBarHeight;
            windowRegion.Exclude(titleRect);
            windowRegion.Exclude(RectConvert.ToRectangle(ContentRect));

            string caption = Text;

            Font titleFont = GetFont(GetTitleFontSize());
            SizeF titleSize = graphics.MeasureString(caption, titleFont);
            // The caption is centered but never starts closer than 15 scaled pixels to the redo
            // button; a 200 pixel caption in a 1000 pixel window at scale 1 starts at 400, which
            // is past 164.
            var titleLocation = new PointF(Math.Max((winPos.Width - titleSize.Width) / 2f, (int)(redoButton.Right + 15 * ContentScale)), (TitleBarHeight - titleSize.Height) / 2f);
            // The caption width is cut at the window-button panel, and the format trims the
            // overflow with an ellipsis.
            var titleBounds = new RectangleF(titleLocation, new SizeF(Math.Min(windowButtonsPanel.Left - titleLocation.X, titleSize.Width), titleSize.Height));
            var format = new StringFormat();
            format.Trimming = StringTrimming.EllipsisCharacter;

            // A short vertical separator from 10 to 20 scaled pixels, halfway between logo and
            // save; at scale 1 that is x = 46.
            int left = logoButton.Right;
            int right = saveButton.Left;
            int xpos = (right - left) / 2 + left;
            Point start = new Point(xpos, (int)(10 * ContentScale));
            Point end = new Point(xpos, (int)(20 * ContentScale));

            Color borderColor;
            // DwmGetColorizationColor returns zero (S_OK) on success; otherwise blue is used. A
            // maximized window or one without the accent setting gets a gray border instead.
            if (UseSystemAccentBorder && WindowState != FormWindowState.Maximized)
                borderColor = DwmApi.DwmGetColorizationColor(out int colorization, out bool opaque) == 0 ? Color.FromArgb(colorization) : Color.Blue;
            else
                borderColor = ClientApplication.Current.IsDarkTheme ? Color.Gray : Color.LightGray;

            graphics.FillRegion(primaryBackgroundBrush, windowRegion);
            graphics.FillRectangle(backgroundBrush, titleRect);
            graphics.DrawString(caption, titleFont, titleBrush, titleBounds, format);
            graphics.DrawLine(foregroundPen, start, end);

            if (ClientApplication.Current.IsDarkTheme)
            {
                var separatorPen = new Pen(Color.FromArgb(ClientApplication.Colors.PrimaryBorderColor.ToArgb()));
                graphics.DrawLine(separatorPen, new Point(titleRect.Left, titleRect.Bottom), new Point(titleRect.Right, titleRect.Bottom));
            }

            using (var borderPen = new Pen(borderColor))
            {
                graphics.DrawRectangle(borderPen, new Rectangle(0, 0, winPos.Width - 1, winPos.Height - 1));
            }
        }

        /// <summary>
        /// Setting the caption repaints only the title strip, since the caption is drawn there by
        /// OnPaint.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; InvalidateTitleBar(); }
        }
        /// <summary>
        /// Raises WindowClosed before IsClosed is set; saving the settings and exiting the
        /// application come last, so closing this form ends the application.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            RaiseWindowClosed(EventArgs.Empty);
            IsClosed = true;
            base.OnClosed(e);
            ClientApplication.Current.ColorsChanged -= OnColorsChanged;
            ClientSettings.Save();
            Application.Exit();
        }

        public override void PushDialogSize(SizeD dialogSize, bool center)
        {

        }

        public override void PopDialogSize()
        {

        }

        object INativeWindow.NativeObject => Control;

        /// <summary>
        /// Setter handed to FlagScope in WndProc; it only assigns deferBoundsUpdate.
        /// </summary>
        private void SetDeferBoundsUpdate(bool value)
        {
            deferBoundsUpdate = value;
        }

        /// <summary>
        /// Setter handed to FlagScope in OnResize; it only assigns adjustingMaximizedBounds.
        /// </summary>
        private void SetAdjustingMaximizedBounds(bool value)
        {
            adjustingMaximizedBounds = value;
        }
    }

}
