/*
 * Shows a fixed-width popover with an error icon, a localized title, a detailed message, an
 * optional close button and an action button, and hides itself after a delay. The constructor sets
 * the popover's look per platform, creates the dismiss timer and sizes the popover from the
 * measured message text, and only then builds the widget tree. Show starts the timer; a timer tick
 * or the close button calls Hide, which stops, unsubscribes and disposes the timer. Subclasses
 * supply what the action button does.
 */
using Size = global::Geometry.Size2D;
using Theme = global::Quaratia.RP.Core.Theme;
using Padding = global::Quaratia.Platform.Thickness;
using Bounds = global::Geometry.Rect;
namespace UI.LoginPopover
{
    using System;
    using Quaratia.Platform;
    using Quaratia.Platform.Widgets;
    using V0H;
    using ClickEventArgs = global::C20.a2t;
    using GridLayout = global::Quaratia.Platform.GridPanel;

    /// <summary>
    /// An abstract control used for the popover display of the login or teams control.
    /// </summary>
    public abstract class LoginPopoverControl : Popover
    {
        /// <summary>
        /// Created once in the constructor and disposed in Hide; Show only resets its interval and
        /// starts it.
        /// </summary>
        private readonly AxTimer _dismissTimer;
        private ImageBox _logoImage;
        private TextLabel _loginTitlve;
        protected TextLabel _statusText;
        private CloseButton _closeButton;
        private PushButton _actionButton;

        /// <summary>
        /// Whether the dismissal timer hides the popover.
        /// </summary>
        public bool DismiddTimer { get; set; } = true;

        /// <summary>
        /// The desired length of time before auto dismissal.
        /// </summary>
        public int TimetoClose { get; set; } = 5000;

        /// <summary>Handles a click on the action button.</summary>
        protected abstract void OnActionButtonClick(object sender, ClickEventArgs e);

        /// <summary>Creates the control.</summary>
        /// <param name="message">Message title.</param>
        /// <param name="detailedMessage">Message body.</param>
        /// <param name="showCloseButton">True to show the close button.</param>
        /// <param name="buttonText">Button text.</param>
        protected LoginPopoverControl(string message, string detailedMessage, bool showCloseButton, string buttonText)
        {
            // On PC the popover is square-cornered, dash-bordered and maximized; elsewhere it has
            // 3-pixel rounded corners and a solid border.
            bool isPC = PlatformInfo.Information.OSType == OS.PC;
            ShowInTaskbar = false;
            ShowTitleBar = false;
            CornerRadius = isPC ? 0 : 3;
            AutoClose = true;
            Name = EncryptedStrings.Get(131934);
            BorderStyle = isPC ? BorderStyle.Dash : BorderStyle.Solid;
            Maximized = isPC;
            BorderFillEnabled = false;
            IsShowArrow = true;
            IsResizable = false;
            _dismissTimer = PlatformInfo.CreateTimer(TimetoClose, true, this.OnDismissTimerTick, "Login Dismiss Timer", false);
            // The message is measured twice: once with a very wide limit to get its single-line
            // width, and once wrapped to 215, the width of the text column built in Init.
            var unwrappedSize = Widget.MeasureText(detailedMessage, global::norratra.HtN.Current.yvN3(), 10000d, true);
            var wrappedSize = Widget.MeasureText(detailedMessage, global::norratra.HtN.Current.yvN3(), 215d, true);
            // Width is fixed at 360. Height is the wrapped text height plus 45 when the text needs
            // more than one line, else plus 30; for example, wrapped height 32 with single-line
            // width 300 gives 32 + 45 = 77.
            var desiredSize = new Size(360d, wrappedSize.Height + (unwrappedSize.Width > 215d ? 45 : 30));
            Size = desiredSize;
            DesiredSize = desiredSize;
            // Setting Size before Init matters: Init reads Height to size the grid row.
            FixedSize = new Size?(desiredSize);
            // Build the user interface.
            Init(message, detailedMessage, showCloseButton, buttonText);
        }

        /// <summary>Build the user interface.</summary>
        private void Init(string message, string detailedMessage, bool showCloseButton, string buttonText)
        {
            Padding = new Padding(10d, 7d, 5d, 0d);
            HorizontalAlignment = LayoutAlignment.Fill;

            // Outer grid holding the icon, the texts and the buttons side by side.
            var grid = new GridLayout();
            // One fixed row spanning the popover height minus its top and bottom padding, so the
            // content fills the measured height.
            grid.SetRowDefinitions(new LengthType[]
            {
                LengthType.Fixed(Height - (Padding.Top + Padding.Bottom), double.MinValue)
            });
            // Auto columns fit the icon and the buttons; the stretch column takes the remaining
            // width for the texts.
            grid.SetColumnDefinitions(new LengthType[]
            {
                LengthType.Auto,
                LengthType.Stretch,
                LengthType.Auto
            });
            grid.ColumnSpacing = 10d;

            // Build icon.
            _logoImage = new ImageBox()
            {
                CanDrag = false,
                CanFocus = false,
                Image = IconUtils.IconResizeQuickMode(IconResources.valdero_error, "", 0, true),
                DesiredSize = new Size(20d, 20d)
            };
            var iconBox = new Box(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Padding))
            {
                VerticalAlignment = LayoutAlignment.Near,
                HorizontalAlignment = LayoutAlignment.Fit,
                Content = _logoImage
            };

            // Width 215 matches the wrap width used to measure the message in the constructor.
            var textLayout = new VLayout(true, 0d, true, null)
            {
                Width = 215d,
                Height = 78d
            };
            // Create message text.
            this._loginTitlve = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                ControlSize = ControlSize.Small,
                Font = global::norratra.HtN.Current.yvN3().Pm5K(),
                Text = Module.Localize(message)
            };
            // Create detailed message text.
            this._statusText = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                ControlSize = ControlSize.Small,
                Text = detailedMessage.Replace("&&", "&")
            };
            textLayout.AddChildren(new Widget[] { this._loginTitlve, this._statusText });

            // Grid holding the close button on top and the action button below.
            var buttonGrid = new GridLayout();
            buttonGrid.SetRowDefinitions(new LengthType[]
            {
                LengthType.Auto,
                LengthType.Stretch
            });
            buttonGrid.SetColumnDefinitions(new LengthType[]
            {
                LengthType.Auto
            });

            // The button is always built and wired; showCloseButton only sets its visibility.
            _closeButton = new CloseButton()
            {
                DesiredSize = new Size(20d, 20d),
                IsFocusable = false,
                Visible = showCloseButton
            };
            _closeButton.Click += this.OnCloseButtonClick;
            var closeBox = new Box(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Padding))
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Far,
                Content = _closeButton,
                Padding = new Padding(0d, 0d, 2d, 0d)
            };

            _actionButton = new PushButton()
            {
                CornerRadius = 2d,
                RoundRect = true,
                DesiredSize = new Size(85d, 20d),
                Margin = new Padding(0d, 0d, 5d, 0d),
                Text = Module.Localize(buttonText)
            };
            // The action button sits at the bottom of the button column with 8 of bottom padding.
            _actionButton.Click += this.OnActionButtonClick;
            var actionBox = new Box(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Padding))
            {
                VerticalAlignment = LayoutAlignment.Far,
                HorizontalAlignment = LayoutAlignment.Fit,
                IsFocusable = true,
                Content = _actionButton,
                Padding = new Padding(0d, 0d, 0d, 8d)
            };

            buttonGrid.AddChildren(new Widget[] { closeBox, actionBox });
            // Children are added in the order icon, texts, buttons, matching the three column
            // definitions.
            grid.AddChildren(new Widget[] { iconBox, textLayout, buttonGrid });
            this.Content = grid;
        }

        /// <summary>
        /// A control callback for the close button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event info.</param>
        private void OnCloseButtonClick(object sender, ClickEventArgs e)
        {
            // Goes through the overridden Hide, so the dismiss timer is released too.
            this.Hide();
        }

        private void OnDismissTimerTick(object sender, EventArgs e)
        {
            // A tick can arrive after the control is disposed; it is ignored then.
            if (IsDisposed)
            {
                return;
            }
            if (!this.DismiddTimer)
            {
                return;
            }
            // Reached only when auto dismissal is enabled.
            this.Hide();
        }

        /// <summary>Show the popover at the specified widget and start the dismiss timer.</summary>
        /// <param name="location">The bounds of the widget where the popover should appear.</param>
        public override void Show(Bounds location)
        {
            // The base popover is shown first; the interval is then reset from TimetoClose before
            // the countdown starts.
            base.Show(location);
            this._dismissTimer.Interval = this.TimetoClose;
            this._dismissTimer.Start();
        }

        /// <summary>Hide the popover and release its dismiss timer.</summary>
        public override void Hide()
        {
            // Hiding a popover that is not visible does nothing, so the timer teardown runs only
            // on a hide from the visible state.
            if (!Visible)
            {
                return;
            }
            // The timer is stopped and the handler removed before disposal, so no further tick
            // reaches this control.
            this._dismissTimer.Stop();
            this._dismissTimer.Tick -= this.OnDismissTimerTick;
            this._dismissTimer.Dispose();
            base.Hide();
        }
    }
}
