/*
 * Builds the form for an initial publish: a location caption with a clickable location label above
 * a user-name box, then a password box, a note area and an overwrite toggle. Callers read the
 * entered values through getters and properties, and set the user name, password and location
 * text. Clicks on the location label are passed on to handlers added with AddLocationClickHandler,
 * while user-name change handlers go straight onto the text box. The toggle's checked state sets
 * its caption and, through its selector callbacks, whether it draws in normal or disabled colours.
 */
#nullable disable
using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using AxColor = global::XrKJ.WrKo;
using AlignmentPanel = global::sO9.UIBase;
using TextHelper = global::MelsaVan.StringExtensions;
using AxSize = global::Geometry.Size2D;
using AxBrush = global::PrKP.xrK4;
using AxLabel = global::Quaratia.Platform.UI.Controls.Label;
using Theme = global::Quaratia.RP.Core.Theme;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Views.BelfastStylePublish
{
    public class InitialPublishView : GridPanel, IPublishView, IProgressView
    {
        public PublishType PublishType
        {
            get { return PublishType.Initial; }
        }

        private PromptTextBox userNameTextBox;

        private AxLabel locationLabel;

        private PromptTextBox passwordTextBox;

        private ToggleButton overwriteToggle;

        private TextArea noteTextArea;

        private string workspaceName;

        private readonly EventHandlerList locationClickHandlers;

        /// <summary>
        /// The handler list is created before InitializeComponent wires the location label's click,
        /// since HandleLocationClick raises this list.
        /// </summary>
        public InitialPublishView()
        {
            locationClickHandlers = new EventHandlerList();
            Margin = DialogMetrics.ContentMargin;

            InitializeComponent();
        }

        /// <summary>
        /// Defines five rows, the fourth star-sized, and adds five children in this order: the
        /// location and user-name stack, the password stack, the note caption, the note area and
        /// the toggle panel. Each "Width = this.MinWidth = 223.0" also sets this view's own
        /// MinWidth to 223.
        /// </summary>
        private void InitializeComponent()
        {
            SetRows(new GridSizing.GridSize[5] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star, GridSizing.GridSize.Auto });
            SetColumns(new GridSizing.GridSize[1] { GridSizing.GridSize.Star });

            StackPanel stackPanel = new StackPanel(true, 6.0, true, null);
            AxLabel locationCaption = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = TranslationService.Translate(146724)
            };
            userNameTextBox = new PromptTextBox
            {
                Width = this.MinWidth = 223.0,
                Watermark = TranslationService.Translate(146754),
                Multiline = false
            };
            locationLabel = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Font = Theme.Current.GetDefaultFont().gnWw(),
                Trimming = AxStringTrimming.EllipsisCharacter,
                MaxWidth = 150.0,
                Text = StringTable.Get(146782)
            };
            locationLabel.HoverChanged += HandleLocationHoverChanged;
            locationLabel.Click += HandleLocationClick;

            StackPanel stackPanel2 = new StackPanel(false, 5.0, true, null);
            stackPanel2.AddChildren(new Qw3.kwG[2] { locationCaption, locationLabel });
            stackPanel.AddChildren(new Qw3.kwG[2] { stackPanel2, userNameTextBox });
            AddChild(stackPanel, true);

            StackPanel stackPanel3 = new StackPanel(true, 0.0, true, null)
            {
                Spacing = 5.0,
                Margin = new Thickness(0.0, 15.0, 0.0, 0.0)
            };
            AxLabel passwordCaption = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = TranslationService.Translate(146824)
            };
            passwordTextBox = new PromptTextBox
            {
                Watermark = TranslationService.Translate(146882),
                Width = this.MinWidth = 223.0,
                Multiline = false
            };
            stackPanel3.AddChildren(new Qw3.kwG[2] { passwordCaption, passwordTextBox });
            AddChild(stackPanel3, true);

            AxLabel noteCaption = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = TranslationService.Translate(146920),
                Margin = new Thickness(0.0, 15.0, 0.0, 0.0)
            };
            noteTextArea = new TextArea
            {
                ReadOnly = false,
                Font = global::hOX.TOf.Current.EqHg(),
                Height = 80.0,
                BorderStyle = BorderStyle.FixedSingle,
                Margin = new Thickness(0.0, 5.0, 0.0, 0.0)
            };
            AddChildren(new Qw3.kwG[2] { noteCaption, noteTextArea });

            overwriteToggle = new IconToggleButton(IconKind.comment, TranslationService.Translate(146950), 5.0, 1.0)
            {
                IsChecked = true,
                ForegroundSelector = GetToggleForeground,
                IconBrushSelector = GetToggleIconBrush
            };
            overwriteToggle.Click += HandleOverwriteToggleClick;

            AlignmentPanel togglePanel = new AlignmentPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness))
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Near,
                Content = overwriteToggle,
                Margin = new Thickness(0.0, 10.0, 0.0, 0.0)
            };
            AddChild(togglePanel, true);
        }

        /// <summary>
        /// Switches the label's style key between two table entries on each HoverChanged event,
        /// depending on whether it is now hovered.
        /// </summary>
        private void HandleLocationHoverChanged(object sender, EventArgs e)
        {
            locationLabel.SetStyleKey(locationLabel.IsHovered ? StringTable.Get(146986) : StringTable.Get(53154));
        }

        /// <summary>
        /// Uses caption 146950 when checked and 147030 otherwise, so a checked toggle shows the
        /// same caption it was created with.
        /// </summary>
        private void HandleOverwriteToggleClick(object sender, MouseClickEventArgs e)
        {
            overwriteToggle.Text = TranslationService.Translate(overwriteToggle.IsChecked ? 146950 : 147030);
        }

        public string GetUserName()
        {
            return userNameTextBox.Text;
        }

        public void SetUserName(string userName)
        {
            userNameTextBox.Text = userName;
        }

        public string Password
        {
            get
            {
                return passwordTextBox.Text;
            }
            set
            {
                passwordTextBox.Text = value;
            }
        }

        /// <summary>
        /// Adds a fixed suffix and shows the text unchanged when its measured width is within the
        /// label's MaxWidth of 150. Otherwise it keeps the text from the first occurrence of a
        /// separator string and puts another table string in front. It then measures again in a
        /// loop that stops once the text fits or the separator no longer occurs after the start of
        /// the kept part.
        /// </summary>
        public void SetLocation(string location)
        {
            string text = location + StringTable.Get(147068);
            double num = locationLabel.MaxWidth;
            var size = Qw3.kwG.cYUn(text, locationLabel.Font, 10000.0, true);
            if (!(size.Width > num))
            {
                locationLabel.Text = text;
                return;
            }
            string text2 = text.Substring(text.IndexOf(StringTable.Get(29814), StringComparison.Ordinal));
            size = Qw3.kwG.cYUn(StringTable.Get(147074) + text2, locationLabel.Font, 10000.0, true);
            while (size.Width > num && text2.LastIndexOf(StringTable.Get(29814), StringComparison.Ordinal) > 0)
            {
                text2 = text2.Substring(TextHelper.IndexOf(text2, StringTable.Get(29814), 0, StringComparison.Ordinal));
                size = Qw3.kwG.cYUn(StringTable.Get(147074) + text2, locationLabel.Font, 10000.0, true);
            }
            locationLabel.Text = StringTable.Get(147074) + text2;
        }

        /// <summary>
        /// The value is only stored; this view neither shows nor edits it.
        /// </summary>
        public string WorkspaceName
        {
            get
            {
                return workspaceName;
            }
            set
            {
                workspaceName = value;
            }
        }

        public string PublishNote
        {
            get
            {
                return noteTextArea.Text;
            }
        }

        /// <summary>
        /// Returns true until the user unchecks it, since the toggle starts checked.
        /// </summary>
        public bool GetOverwriteHistory()
        {
            return overwriteToggle.IsChecked;
        }

        /// <summary>
        /// Passes the label's sender and click arguments to every handler added through
        /// AddLocationClickHandler.
        /// </summary>
        private void HandleLocationClick(object sender, MouseClickEventArgs e)
        {
            locationClickHandlers.Raise(sender, e);
        }

        public void AddUserNameChangedHandler(EventHandler handler)
        {
            userNameTextBox.TextChanged += handler;
        }

        public void RemoveUserNameChangedHandler(EventHandler handler)
        {
            userNameTextBox.TextChanged -= handler;
        }

        public void AddLocationClickHandler(EventHandler handler)
        {
            locationClickHandlers.Add(handler, true);
        }

        public void RemoveLocationClickHandler(EventHandler handler)
        {
            locationClickHandlers.Remove(handler);
        }

        /// <summary>
        /// While the toggle is checked, the incoming colour is returned as is; otherwise the
        /// current theme's disabled colour replaces it.
        /// </summary>
        private AxColor GetToggleForeground(AxColor color)
        {
            if (overwriteToggle.IsChecked)
            {
                return color;
            }
            return Theme.GetCurrentScheme().GetDisabledColor().ToColor();
        }

        /// <summary>
        /// Works like GetToggleForeground, returning a brush made from the theme's disabled colour
        /// when the toggle is unchecked.
        /// </summary>
        private AxBrush GetToggleIconBrush(AxBrush brush)
        {
            if (overwriteToggle.IsChecked)
            {
                return brush;
            }
            return Theme.GetCurrentScheme().GetDisabledColor().ToBrush(1.0);
        }

    }
}
