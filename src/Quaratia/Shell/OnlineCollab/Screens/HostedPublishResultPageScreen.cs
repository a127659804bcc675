/*
 * Shows the result of a hosted publish: a heading, a clickable shortened publish URL, a bordered
 * row with a view-page link and a copy button, and a multi-line note field. The constructor builds
 * the whole control tree through HostedPublishResultControllerInit, so PageUrl and PublishNote
 * work only after construction. Link clicks open the stored full URLs (PublishUrl, _pageUrl),
 * while the labels show shortened text. The static TruncateUrl and its helper SplitUrl shorten a
 * URL by trimming its host part until it fits a measured width.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.DynamicLayoutControls.Layout;
using Quaratia.Platform.DynamicLayoutControls.Layout.ExtraSpace;
using Quaratia.Platform.Themes;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Shell.OnlineCollab.Helpers;
using Drawing2d;
using Resources.Strings;
using Quaratia.Localization;
using IconButton = global::sWC.MWO;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using StringHelper = global::MelsaVan.StringExtensions;
using PaintEventArgs = global::N7s.v7P;
using Label = global::V0H.TextLabel;
using Padding = global::Quaratia.Platform.Thickness;

namespace Quaratia.Shell.OnlineCollab.Screens
{
    public partial class HostedPublishResultPageScreen : GridLayout, IShortcutPublishResult, IPublishNoteResult
    {
        /// <summary>
        /// Shows the shortened page URL; the full value lives in _pageUrl and is what a click
        /// opens.
        /// </summary>
        private Label _viewPageTextField;
        private Label _publishedUrl;
        /// <summary>
        /// Holds _viewPageTextField inside the bordered row; its padding width is subtracted from
        /// the 200-unit budget when the page URL is shortened.
        /// </summary>
        private FloatingLayout hostedPublishReport;
        private WindowlessTextField _publishNoteTextField;
        /// <summary>
        /// Backing field for PublishUrl; _publishedUrl_Click opens this value, not the label text.
        /// </summary>
        private string _publishUrl;
        private string _pageUrl;

        /// <summary>
        /// Layout setup runs here, so every field the properties read is assigned before the
        /// constructor returns.
        /// </summary>
        public HostedPublishResultPageScreen(string _publishURL, string pagePath)
        {
            Margin = StandardSpace.ScreenMargin;
            HostedPublishResultControllerInit(_publishURL, pagePath);
        }

        public PublishType PublishType
        {
            get { return PublishType.Update; }
        }

        public string PublishUrl
        {
            get { return _publishUrl; }
            set { _publishUrl = value; }
        }

        public string PageUrl
        {
            set
            {
                // The text budget is 200 minus the container padding. For example, a padding width
                // of 10 leaves 190 units for the shortened URL, while the full value is kept for
                // the click handler.
                _viewPageTextField.Text = TruncateUrl(value, 200d - hostedPublishReport.Padding.Width, _viewPageTextField.Font);
                _pageUrl = value;
            }
        }

        public string PublishNote
        {
            get { return _publishNoteTextField.Text; }
        }

        private void HostedPublishResultControllerInit(string _publishURL, string pagePath)
        {
            // Declares five rows, the first four sized to their content and the last taking the
            // remaining space, plus one stretching column. Five children are added below in this
            // order: heading, URL label, view-page row, note label and note field.
            SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
            SetColumns(new[] { GridSizing.GridSize.Star });

            var label = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                HorizontalAlignment = AxStringAlignment.Center,
                Text = Localizer.Translate(EncodedStrings.Get(148004))
            };

            //display of URL
            _publishedUrl = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                HorizontalAlignment = AxStringAlignment.Center,
                Font = Fonts.MasterLayoutControllerProvider.Current.LabelLinkFont().CollapsedFont(),
                Cursor = Cursors.Hand
            };
            // This uses PublishUrlFormatter's four-argument TruncateUrl with the page path and a
            // fixed 190-unit width, not this class's own TruncateUrl.
            _publishedUrl.Text = PublishUrlFormatter.TruncateUrl(_publishURL, pagePath, 190d, _publishedUrl.Font);
            _publishedUrl.Click += _publishedUrl_Click;
            _publishedUrl.vsdj(_publishedUrl_HoverChanged);
            Add(label, _publishedUrl);

            var viewPageRow = new GridLayout();
            // The inner grid gets one fixed 36-unit track, and then a proportional track and a
            // fixed 31-unit track. The link container and the copy button are added in that order.
            viewPageRow.nshJ(new[] { MelsaVan.Models.Grid.GridTrackSize.Fixed(36d, double.MinValue) });
            viewPageRow.Oshq(new[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion, MelsaVan.Models.Grid.GridTrackSize.Fixed(31d, double.MinValue) });

            hostedPublishReport = new FloatingLayout(LayoutAlignment.Near, LayoutAlignment.Stretch, default(Padding));
            _viewPageTextField = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                Font = Fonts.MasterLayoutControllerProvider.Current.LabelLinkFont().Regular(),
                ToolTip = EncodedStrings.Get(137302),
                Cursor = Cursors.Hand
            };
            hostedPublishReport.Content = _viewPageTextField;
            _viewPageTextField.Click += _viewPageTextField_Click;
            _viewPageTextField.vsdj(_viewPageTextField_HoverChanged);

            var copyButton = new IconButton(Icons.copy_link, SizeD.Empty, false, false, null)
            {
                ToolTip = Localizer.Translate(EncodedStrings.Get(146428)),
                Margin = new Padding(0d, 5d, 5d, 5d)
            };
            copyButton.Click += CopyButton_Click;

            viewPageRow.AddControls(hostedPublishReport, copyButton);
            viewPageRow.Margin = new global::Quaratia.RectD(0d, 14d, 0d, 44d);
            // No border style is set on the row itself; ViewPageRow_Paint draws its outline on
            // each paint.
            viewPageRow.Paint += ViewPageRow_Paint;
            AddChild(viewPageRow, true);

            var noteLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, selectable: true)
            {
                Text = Localizer.Translate(EncodedStrings.Get(147270)),
                Margin = new global::Quaratia.RectD(0d, 0d, 0d, 5d)
            };
            // A multi-line field 106 units high; PublishNote reads its text directly, so the note
            // is whatever the user has typed at that moment.
            _publishNoteTextField = new WindowlessTextField
            {
                SingleLine = false,
                Font = Fonts.MasterLayoutControllerProvider.Current.TextBoxFont(),
                Height = 106d,
                BorderSide = BorderStyle.FixedSingle,
                Margin = new Padding(0d, 0d, 0d, 5d)
            };
            Add(noteLabel, _publishNoteTextField);
        }

        /// <summary>
        /// Changes the tooltip on hover: one string when RsoB reports false and another when it
        /// reports true.
        /// </summary>
        private void _publishedUrl_HoverChanged(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            string toolTip;
            if (!label.RsoB())
            {
                toolTip = EncodedStrings.Get(53518);
            }
            else
            {
                toolTip = EncodedStrings.Get(147336);
            }
            label.ToolTip = toolTip;
        }

        private void _publishedUrl_Click(object sender, global::C20.a2t args)
        {
            UrlHandler.Instance.Open(PublishUrl);
        }

        /// <summary>
        /// Underlines the link font while RsoB reports true and goes back to the regular font
        /// otherwise.
        /// </summary>
        private void _viewPageTextField_HoverChanged(object sender, EventArgs e)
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

        private void _viewPageTextField_Click(object sender, global::C20.a2t args)
        {
            UrlHandler.Instance.Open(_pageUrl);
        }

        /// <summary>
        /// Draws a 1-unit border with 2-unit rounded corners around the row's bounds, using the
        /// theme's primary border color at full opacity.
        /// </summary>
        private void ViewPageRow_Paint(object sender, PaintEventArgs e)
        {
            var row = (GridLayout)sender;
            var graphics = e.OqSN();
            var border = new BorderShape(1d, BoxModel.BorderBox);
            border.SetRoundedRectangle(row.Bounds, 2d, Position.All);
            var borderColor = Fonts.MasterLayoutControllerProvider.Colors().PrimaryBorderColor;
            graphics.yF5q(borderColor.WithOpacity(1d), border);
        }

        private static (List<string>, bool) SplitUrl(object urlText)
        {
            var parts = new List<string>();
            string[] segments = ((string)urlText).Split('/');
            string root = string.Concat(segments[0], EncodedStrings.Get(148044));
            string id;
            string host;
            bool isSubdomain = false;
            if (segments.Length == 3)
            {
                id = segments[2].Split('.')[0];
                host = segments[2].Remove(0, id.Length + 1).Trim();
                isSubdomain = true;
            }
            else if (segments.Length == 4)
            {
                host = segments[2];
                id = segments[3];
            }
            else
            {
                return (parts, false);
            }
            parts.Add(root);
            parts.Add(id);
            parts.Add(host);
            return (parts, isSubdomain);
        }

        public static string TruncateUrl(object urlText, double width, object font)
        {
            string labelText = "";
            // Gives an empty string when StringHelper.IsText rejects the input.
            if (!StringHelper.IsText(urlText))
                return labelText;

            var (parts, isSubdomain) = SplitUrl(urlText);
            bool truncated = false;
            // An empty list from SplitUrl means the URL shape was not recognised, so an empty
            // string is returned.
            if (!CollectionHelper.IsNotEmpty(parts))
                return labelText;

            string root = parts[0];
            string id = parts[1];
            string host = parts[2];

            // Measures with a 10000-unit limit. The full URL's width decides whether trimming is
            // needed, and the root+id width is the part that is never shortened.
            double fullWidth = LayoutControl.MeasureString(urlText, font, 10000d, true).Width;
            SizeD fixedSize = LayoutControl.MeasureString(string.Concat(root, id), font, 10000d, true);
            // A width of zero or less, or a URL that already fits, returns the input unchanged.
            if (width <= 0d || fullWidth <= width)
                return (string)urlText;

            // The host must fit in what is left after root and id. Its width is measured with the
            // suffix string appended, so the suffix is counted from the start.
            double available = width - fixedSize.Width;
            double hostWidth = LayoutControl.MeasureString(string.Concat(host, EncodedStrings.Get(32214)), font, 10000d, true).Width;
            // Drops one trailing character at a time, trimming whitespace, until host plus suffix
            // fits. If the host shrinks to 3 characters or fewer, it gives up and returns the full
            // URL.
            while (hostWidth > available)
            {
                if (host.Length <= 3)
                    return (string)urlText;
                host = host.Remove(host.Length - 1).Trim();
                truncated = true;
                hostWidth = LayoutControl.MeasureString(string.Concat(host, EncodedStrings.Get(32214)), font, 10000d, true).Width;
            }

            // The suffix is added only when at least one character was removed.
            if (truncated)
                host = string.Concat(host, EncodedStrings.Get(32214));
            if (parts.Count == 4)
                isSubdomain = true;

            // Puts the parts back in their original order: subdomain URLs as root, id, separator,
            // host; path URLs as root, host, separator, id.
            if (isSubdomain)
                return string.Concat(root, id, EncodedStrings.Get(1512), host);
            return string.Concat(root, host, EncodedStrings.Get(29808), id);
        }
    }
}
