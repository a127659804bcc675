/*
 * Shows a fixed-size, non-focus-taking notification popup with an error icon, a title, a message,
 * an optional close button and a primary action button whose click handling is left to subclasses.
 * The constructor picks platform styling, sizes the popup from the measured message text, and then
 * builds the layout in MenuInit. Once Show has started the hover timer, the popup hides itself on
 * a tick when the mouse is outside it and AutoClose is set. The close button also routes through
 * Hide, which stops, unhooks and disposes the timer before hiding the panel.
 */
using System;
using Quaratia.Platform;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using V0H;
using ClickEventArgs = global::C20.a2t;
using PointD = global::Quaratia.Geometry.Vector2D;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Platform.Controls
{
    public abstract class NotificationPopup : PopupPanel
    {
        /// <summary>
        /// Built once in the constructor from the AutoCloseTimeout value at that moment, which is
        /// the 5000 ms default because field initializers run first; Show resets the interval, and
        /// Hide disposes the timer.
        /// </summary>
        private readonly PlatformTimer hoverTimer;
        private ImageView errorImage;
        private TextLabel titleLabel;
        protected TextLabel messageLabel;
        private CloseButton closeButton;
        private PushButton actionButton;
        private bool _autoClose = true;
        private int _autoCloseTimeout = 5000;

        /// <summary>
        /// Wired to the action button's click in MenuInit, so each subclass decides what the action
        /// does.
        /// </summary>
        protected abstract void OnActionClick(object sender, ClickEventArgs e);

        protected NotificationPopup(String title, String message, Boolean showCloseButton, String actionText)
        {
            // Together with SetActivateOnShow(false) below, this keeps the popup from taking focus
            // or a taskbar entry away from the window the user is working in.
            SetTakesFocus(false);
            SetShowInTaskbar(false);
            
            // PC gets square corners, a rounded border style and a drop shadow; other systems get
            // a corner radius of 3, no border style and no shadow.
            bool isPc = PlatformInfo.Information.GetOS() == OS.PC;
            
            CornerRadius = isPc ? 0 : 3;
            
            Host.SetTopMost(true);
            SetStyleName(StringTable.Get(132284));
            
            this.BorderStyle = isPc ? BorderStyle.RoundedBorder : BorderStyle.NotSet;
            SetDropShadow(isPc);
            
            Host.SetResizable(false);
            Host.SetStaysOpen(true);
            Host.SetActivateOnShow(false);
                        
            this.hoverTimer      = PlatformInfo.CreateTimer(AutoCloseTimeout, true, new EventHandler(OnHoverTimerElapsed), StringTable.Get(132342), false);
            
            // Measuring at a 10000 px width gives the unwrapped line width, and measuring at 215
            // px matches the width of the text column built in MenuInit.
            SizeD fullSize      = UiElement.MeasureText(message, ThemeManager.Current.GetDefaultFont(), 10000d, true);
            double fullWidth    = fullSize.Width;
            SizeD wrappedSize   = UiElement.MeasureText(message, ThemeManager.Current.GetDefaultFont(), 215d, true);

            // Width is always 360; height is the wrapped text height plus 45 when the text needs
            // more than one 215 px line, else plus 30. For example, a message 400 px wide
            // unwrapped that wraps to 32 px tall gives a height of 77.
            var popupSize       = new SizeD(360d, wrappedSize.Height + (fullWidth > 215d ? 45 : 30));

            this.Size         = popupSize;
            // Setting the minimum and maximum to the same size stops the popup from being resized
            // either way.
            SetMinimumSize(popupSize);
            Host.SetMaximumSize(popupSize);
            
            // Must run after Size is assigned, because MenuInit sizes the main grid row from
            // GetHeight().
            MenuInit(title, message, showCloseButton, actionText);
        }

        private void MenuInit(String title, String message, Boolean showCloseButton, String actionText)
        {
            Padding = new Thickness(10d, 7d, 5d, 0d);
            HorizontalAlignment = LayoutAlignment.Fill;

            var mainGrid = new GridPanel();
            {
                // A single row as tall as the popup less the top and bottom padding (7 + 0), so a
                // 77 px popup gets a 70 px row.
                mainGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Pixels(GetHeight() - (Padding.Top + Padding.Bottom), double.MinValue) });
                // Icon and button columns size to their content, and the text column takes
                // whatever width is left.
                mainGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Auto });
                mainGrid.SetColumnSpacing(10d);
            }

            this.errorImage = new ImageView();
            {
                errorImage.SetScaleToFit(false);
                errorImage.SetAntiAlias(false);
                errorImage.SetImage(ImageCache.Load(Resources.valdero_error, "", 0, true));
                errorImage.SetMinimumSize(new SizeD(20d, 20d));
            }

            var imageCell = new AlignPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
            {
                imageCell.VerticalAlignment = LayoutAlignment.Near;
                imageCell.HorizontalAlignment = LayoutAlignment.Fit;
                imageCell.Content = errorImage;
            }

            var textStack = new StackPanel(true, 0d, true, null);
            {
                textStack.SetWidth(215d);
                textStack.SetMinHeight(78d);
            }

            this.titleLabel        = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.SetControlSize(ControlSize.Small);
            titleLabel.Font        = ThemeManager.Current.GetDefaultFont().Smaller();
            // Title and action text go through Localizer.Get, while the message is shown as
            // passed, apart from the string-table substitution below.
            titleLabel.Text        = Localizer.Get(title);
            
            this.messageLabel      = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            messageLabel.SetControlSize(ControlSize.Small);
            messageLabel.Text      = message.Replace(StringTable.Get(41190), StringTable.Get(132404));

            textStack.SetChildren(new UiElement[] { titleLabel, messageLabel });

            var buttonGrid = new GridPanel();
            {
                // The close button sits in the auto-sized top row, and the action button is pushed
                // to the bottom of the star row by its Far alignment.
                buttonGrid.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
                buttonGrid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
            }

            this.closeButton = new CloseButton();
            {
                closeButton.SetMinimumSize(new SizeD(20d, 20d));
                closeButton.SetFocusable(false);
                // The button stays in the layout when hidden, so the action button keeps its
                // position either way.
                closeButton.Visible = showCloseButton;
                closeButton.AddClickHandler(new EventHandler<ClickEventArgs>(OnCloseClick));
            }

            var closeCell = new AlignPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
            {
                closeCell.VerticalAlignment = LayoutAlignment.Fit;
                closeCell.HorizontalAlignment = LayoutAlignment.Far;
                closeCell.Content = closeButton;
                closeCell.Padding = new Thickness(0d, 0d, 2d, 0d);
            }

            this.actionButton = new PushButton();
            {
                actionButton.CornerRadius = 2d;
                actionButton.SetPrimary(true);
                actionButton.SetMinimumSize(new SizeD(85d, 20d));
                actionButton.SetMargin(new Thickness(0d, 0d, 5d, 0d));
                actionButton.Text = Localizer.Get(actionText);
                actionButton.AddClickHandler(new EventHandler<ClickEventArgs>(OnActionClick));
            }

            var actionCell = new AlignPanel(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
            {
                actionCell.VerticalAlignment = LayoutAlignment.Far;
                actionCell.HorizontalAlignment = LayoutAlignment.Fit;
                actionCell.SetFocusable(true);
                actionCell.Content = actionButton;
                actionCell.Padding = new Thickness(0d, 0d, 0d, 8d);
            }

            buttonGrid.SetChildren(new UiElement[] { closeCell, actionCell });
            mainGrid.SetChildren(new UiElement[] { imageCell, textStack, buttonGrid });

            Content = mainGrid;
        }

        private void OnCloseClick(Object sender, ClickEventArgs e)
        {
            Hide();
        }
        
        /// <summary>
        /// Determines if the popup automatically hides when the mouse cursor is outside the popup once the timeout elapses.
        /// Default is True
        /// </summary>
        public bool AutoClose
        {
            get { return _autoClose; }
            set { _autoClose = value;  }
        }

        /// <summary>
        /// The hover time limits in milliseconds.
        /// When the AutoClose is True and the mouse is hovering outside the menu, the menu automatically closes after this amount of time.
        /// Default is 5000 (5 seconds).
        /// </summary>
        public int AutoCloseTimeout
        {
            get { return _autoCloseTimeout; }
            set { _autoCloseTimeout = value; }
        }

        private void OnHoverTimerElapsed(Object sender, EventArgs e)
        {
            // While the mouse is over the popup the tick does nothing, and the popup stays up at
            // least until a later tick finds the mouse outside.
            if (IsMouseOver())
            {
                return;
            }

            if (AutoClose)
            {
                Hide();
            }
        }
        
        public override void Show(PointD location)
        {
            base.Show(location);
            
            // Reapplying the interval here lets changes to AutoCloseTimeout made after
            // construction take effect.
            hoverTimer.SetInterval(AutoCloseTimeout);
            
            hoverTimer.Start();
        }

        public override void Hide()
        {
            // The Visible guard keeps a second Hide, from the close button or the timer, from
            // stopping and disposing the timer again.
            if (Visible)
            {
                hoverTimer.Stop();
                
                // The handler is unhooked before disposal so that no tick already queued can call
                // Hide on this popup.
                hoverTimer.RemoveElapsedHandler(new EventHandler(OnHoverTimerElapsed));
                
                hoverTimer.Dispose();
                
                base.Hide();
            }
        }
    }
}
