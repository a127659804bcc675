/*
 * Builds a vertical panel for team publishing. It shows a title, the project location, a bordered
 * box holding the URL beside a copy button, and a hint line. The constructor runs
 * Startup.EnsureInitialized before BuildLayout creates every child, so the label fields exist
 * before Url or SetLocationText can be used. Clicking the location or URL label copies text
 * through ClipboardService, and both labels change font on hover. The location label's text and
 * the copied ProjectLocation are set separately, so what is shown need not match what is copied.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Localization;
using TextUtil = global::MelsaVan.StringExtensions;
using ClickEventArgs = global::C20.a2t;
using Rect = global::Geometry.Rect;
using Size = global::Geometry.Size2D;
using IconButton = global::sWC.MWO;
using Label = global::V0H.TextLabel;
using Theme = global::Quaratia.RP.Core.Theme;
using StackPanel = global::Quaratia.Platform.StackPanel;
using Icons = global::t7O.c77;
using UIElement = global::Qw3.kwG;

namespace PublishPanels.Team
{

    public partial class PublishTeamPanel
    : StackPanel, IPublishTypeProvider
    {
        private Label urlLabel;
        private Label locationLabel;
        /// <summary>
        /// Backing value for ProjectLocation. It stays null until assigned from outside, and a
        /// location click passes whatever it holds to SetText.
        /// </summary>
        private string location;

        /// <summary>
        /// Passes the same base arguments the inner stack panels use, then ensures startup before
        /// BuildLayout reads the theme and string pool.
        /// </summary>
        public PublishTeamPanel(string name, string path) : base(true, 0d, true, (IEnumerable<UIElement>)null)
        {
            Startup.EnsureInitialized();
            BuildLayout(name, path);
        }

        public PublishType PublishType
        {
            get
            {
                return PublishType.Team;
            }
        }

        public string ProjectLocation
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// Write-only. The assignment is skipped when the text is already equal, so setting the
        /// same URL again leaves the label untouched. Unlike the update panel, the value is shown
        /// unshortened, and this label text is also what a click copies.
        /// </summary>
        public string Url
        {
            set
            {
                if (urlLabel.Text != value)
                {
                    urlLabel.Text = value;
                }
            }
        }

        private void BuildLayout(string name, string path)
        {
            Margin = new Thickness(18d, 40d, 18d, 7d);

            Label title = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.ControlSize = ControlSize.RegularTall;
            title.HorizontalAlignment = AxStringAlignment.Center;
            title.Text = Localizer.Translate(StringPool.Get(143500));

            locationLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            locationLabel.ControlSize = ControlSize.RegularTall;
            locationLabel.HorizontalAlignment = AxStringAlignment.Center;
            locationLabel.Margin = new global::Quaratia.RectD(0d, 2d, 0d, 0d);
            // The font is assigned before SetLocationText because the path is fitted by measuring
            // with locationLabel.Font.
            locationLabel.Font = Theme.Current.DefaultFont.KnWZ();
            locationLabel.Cursor = Cursors.Hand();
            SetLocationText(name, path);
            locationLabel.Click += LocationLabel_Click;
            locationLabel.vsdj(Label_HoverChanged);

            urlLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            urlLabel.Font = Theme.Current.DefaultFont.KnWZ();
            urlLabel.ToolTip = StringPool.Get(136058);
            urlLabel.Cursor = Cursors.Hand();
            urlLabel.Click += UrlLabel_Click;
            urlLabel.vsdj(Label_HoverChanged);

            IconButton copyButton = new IconButton(Icons.file_copy, xrnm.wrnp.ncIT, false, false, (Func<IconImage, IconImage>)null);
            copyButton.SetIconSize(new Size(10d, 12d));
            copyButton.SetFocusable(false);
            copyButton.Click += CopyButton_Click;

            // A horizontal row with spacing 10 puts the copy button directly beside the URL text.
            StackPanel urlRow = new StackPanel(true, 0d, true, (IEnumerable<UIElement>)null);
            urlRow.Vertical = false;
            urlRow.SetSpacing(10d);
            urlRow.AddChildren(urlLabel, copyButton);

            // Keeps the URL row centred horizontally inside the bordered box.
            Container urlContainer = new Container(LayoutAlignment.Center, LayoutAlignment.Center, default(Thickness));
            urlContainer.VerticalAlignment = LayoutAlignment.Fit;
            urlContainer.HorizontalAlignment = LayoutAlignment.Center;
            urlContainer.Content = urlRow;
            urlContainer.Margin = new Thickness(0d, 3d);

            StackPanel urlBox = new StackPanel(true, 0d, true, (IEnumerable<UIElement>)null);
            urlBox.Margin = new Thickness(0d, 17d, 0d, 0d);
            urlBox.AddChildren(urlContainer);
            // The box gets its border from UrlBox_Draw on each Draw event, not from a border
            // property.
            urlBox.Draw += UrlBox_Draw;

            Label hintLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            hintLabel.ControlSize = ControlSize.RegularTall;
            hintLabel.Margin = new global::Quaratia.RectD(13d, 20d, 0d, 0d);
            hintLabel.Text = Localizer.Translate(StringPool.Get(146112));

            AddChildren(title, locationLabel, urlBox, hintLabel);
        }

        /// <summary>
        /// Public so the displayed location can be refreshed after construction. PathText.Fit
        /// shortens name and path to a 200-wide limit, measured with the label's current font.
        /// </summary>
        public void SetLocationText(string name, string path)
        {
            locationLabel.Text = PathText.Fit(name, path, 200d, locationLabel.Font);
        }

        /// <summary>
        /// Shared by both clickable labels. When RsoB returns true the font is underlined;
        /// otherwise it is reset to plain.
        /// </summary>
        private void Label_HoverChanged(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            bool hovered = label.RsoB();
            if (!hovered)
            {
                label.Font = label.Font.Plain();
            }
            else
            {
                label.Font = label.Font.Underlined();
            }
        }

        private void LocationLabel_Click(object sender, ClickEventArgs e)
        {
            // Copies ProjectLocation, not the fitted text shown in the label.
            ClipboardService.Current().SetText(ProjectLocation);
        }

        private void UrlLabel_Click(object sender, EventArgs e)
        {
            // Blank URL text is ignored, so clicks before a URL is set leave the clipboard
            // unchanged.
            if (!TextUtil.IsBlank(urlLabel.Text))
            {
                ClipboardService.Current().SetText(urlLabel.Text);
            }
        }

        private void UrlBox_Draw(object sender, DrawEventArgs e)
        {
            var g = (StackPanel)sender;
            var context = e.GetContext();
            // Strokes a 1-wide pen rimmed around the sender's whole rectangle with 2 on every
            // side, in the theme's primary border colour at alpha 1. The colour is read on every
            // draw, so a theme change shows on the next repaint.
            var pen = new MutablePen(1d, BoxModel.BorderBox);
            pen.rimAt((Rect)g.WholeRectangle(), 2d, Position.All);
            var borderColor = Theme.GetColors().PrimaryBorderColor;
            context.Stroke(borderColor.FromAlpha(1d), pen);
        }
    }
}
