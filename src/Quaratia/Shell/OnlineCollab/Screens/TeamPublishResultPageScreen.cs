/*
 * Shows the result of a team publish: a heading, a clickable shortened preview link, a bordered
 * box with a local-path link and a copy button, and a hint line. InitializeLayout builds every
 * control in the constructor, so LocalPath and UpdatePreviewLink can be used afterwards. The
 * preview label's text comes from PublishUrlFormatter. A click on it opens PreviewUrl, which is
 * set on its own and is not derived from the shown text.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.DynamicLayoutControls.Layout;
using Quaratia.Platform.Themes;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Shell.OnlineCollab.Helpers;
using Drawing2d;
using Resources.Strings;
using Quaratia.Localization;
using IconButton = global::sWC.MWO;
using StringHelper = global::MelsaVan.StringExtensions;
using PaintEventArgs = global::N7s.v7P;
using Label = global::V0H.TextLabel;
using Icons = global::t7O.c77;
using Padding = global::Quaratia.Platform.Thickness;

namespace Quaratia.Shell.OnlineCollab.Screens
{
    public partial class TeamPublishResultPageScreen : FlowLayout, IShortcutPublishResult
    {
        private Label _localPathLink;
        private Label _previewLink;
        private string _previewUrl;

        /// <summary>
        /// Layout setup runs in the constructor, so _previewLink and _localPathLink exist before
        /// any property or UpdatePreviewLink call.
        /// </summary>
        public TeamPublishResultPageScreen(string url, string pageName) : base(true, 0d, true, null)
        {
            InitializeLayout(url, pageName);
        }

        public PublishType PublishType
        {
            get { return PublishType.Team; }
        }

        /// <summary>
        /// Must be set separately from UpdatePreviewLink; _previewLink_Click opens this value.
        /// </summary>
        public string PreviewUrl
        {
            get { return _previewUrl; }
            set { _previewUrl = value; }
        }

        /// <summary>
        /// Writes to the label only when the value differs, which avoids needless text updates. The
        /// label text is also what a click opens.
        /// </summary>
        public string LocalPath
        {
            set
            {
                if (_localPathLink.Text != value)
                    _localPathLink.Text = value;
            }
        }

        private void InitializeLayout(string url, string pageName)
        {
            Margin = new Padding(18d, 40d, 18d, 7d);

            var titleLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                ControlSize = ControlSize.RegularTall,
                HorizontalAlignment = AxStringAlignment.Center,
                Text = Localizer.Translate(EncodedStrings.Get(145440))
            };

            _previewLink = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                ControlSize = ControlSize.RegularTall,
                HorizontalAlignment = AxStringAlignment.Center,
                Margin = new global::Quaratia.RectD(0d, 2d, 0d, 0d),
                Font = Fonts.MasterLayoutControllerProvider.Current.LabelLinkFont().Regular(),
                Cursor = Cursors.Hand
            };
            // Runs after _previewLink is constructed, because the shortening measures against that
            // label's font.
            UpdatePreviewLink(url, pageName);
            _previewLink.Click += _previewLink_Click;
            _previewLink.vsdj(Link_HoverChanged);

            _localPathLink = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                Font = Fonts.MasterLayoutControllerProvider.Current.LabelLinkFont().Regular(),
                ToolTip = EncodedStrings.Get(137302),
                Cursor = Cursors.Hand
            };
            _localPathLink.Click += _localPathLink_Click;
            _localPathLink.vsdj(Link_HoverChanged);

            var copyButton = new IconButton(Icons.file_copy, SizeD.Empty, false, false, null)
            {
                IconSize = new SizeD(10d, 12d),
                ShowBackground = false
            };
            copyButton.Click += CopyButton_Click;

            // A horizontal row placing the path link and the copy button 10 units apart.
            var pathRow = new FlowLayout(true, 0d, true, null)
            {
                Vertical = false,
                HorizontalGap = 10d
            };
            pathRow.Add(_localPathLink, copyButton);

            // Centers the path row inside the bordered box, with a 3-unit margin value.
            var pathContainer = new FloatingLayout(LayoutAlignment.Far, LayoutAlignment.Far, default(Padding))
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Center,
                Content = pathRow,
                Margin = new Padding(0d, 3d)
            };

            var pathBox = new FlowLayout(true, 0d, true, null)
            {
                Margin = new Padding(0d, 17d, 0d, 0d)
            };
            pathBox.Add(pathContainer);
            // The box gets its outline from PathBox_Paint rather than from a border property.
            pathBox.Paint += PathBox_Paint;

            var hintLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                ControlSize = ControlSize.RegularTall,
                Margin = new global::Quaratia.RectD(13d, 20d, 0d, 0d),
                Text = Localizer.Translate(EncodedStrings.Get(148052))
            };

            // The order of these four controls is their top-to-bottom order in this flow layout.
            Add(titleLabel, _previewLink, pathBox, hintLabel);
        }

        /// <summary>
        /// Public so the preview text can be refreshed later. It shortens to a fixed 200-unit width
        /// using the label's current font.
        /// </summary>
        public void UpdatePreviewLink(string url, string pageName)
        {
            _previewLink.Text = PublishUrlFormatter.TruncateUrl(url, pageName, 200d, _previewLink.Font);
        }

        /// <summary>
        /// Shared by both links: underlined while RsoB reports true, regular otherwise.
        /// </summary>
        private void Link_HoverChanged(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            if (label.RsoB())
            {
                label.Font = label.Font.Underlined();
            }
            else
            {
                label.Font = label.Font.Regular();
            }
        }

        private void _previewLink_Click(object sender, global::C20.a2t args)
        {
            UrlHandler.Instance.Open(PreviewUrl);
        }

        /// <summary>
        /// Opens the shown path only when it is non-empty, so a LocalPath that was never set does
        /// nothing on click.
        /// </summary>
        private void _localPathLink_Click(object sender, EventArgs e)
        {
            if (!StringHelper.IsNullOrEmpty(_localPathLink.Text))
                UrlHandler.Instance.Open(_localPathLink.Text);
        }

        /// <summary>
        /// Draws a 1-unit border with 2-unit rounded corners around the box's bounds, using the
        /// theme's primary border color at full opacity.
        /// </summary>
        private void PathBox_Paint(object sender, PaintEventArgs e)
        {
            var box = (FlowLayout)sender;
            var graphics = e.OqSN();
            var border = new BorderShape(1d, BoxModel.BorderBox);
            border.SetRoundedRectangle(box.Bounds, 2d, Position.All);
            var borderColor = Fonts.MasterLayoutControllerProvider.Colors().PrimaryBorderColor;
            graphics.yF5q(borderColor.WithOpacity(1d), border);
        }
    }
}
