/*
 * Builds a grid panel for publishing an update. It holds a location title and a clickable
 * location, a bordered row with a shortened URL beside a copy-link button, and a titled multi-line
 * note box whose text PublishNote returns. Setting Url stores the full value and shows a version
 * fitted by FitUrl, which splits the URL via SplitUrl and trims its middle part until the measured
 * width fits. Clicking the URL copies the stored full value, and clicking the location copies
 * ProjectLocation. BuildLayout must run before Url is set, because the setter reads urlContainer
 * and urlLabel.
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
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Grid = global::Quaratia.Platform.GridPanel;
using Theme = global::Quaratia.RP.Core.Theme;

namespace PublishPanels.Update
{

    public partial class PublishUpdatePanel
    : Grid, IPublishTypeProvider, IPublishNoteProvider
    {
        private Label urlLabel;
        private Label locationLabel;
        /// <summary>
        /// Kept as a field so the Url setter can subtract its padding width from the 200 limit.
        /// </summary>
        private Container urlContainer;
        private TextBox noteTextBox;
        private string location;
        /// <summary>
        /// Full URL as last set. The label may show a shortened form, but clicks copy this value.
        /// </summary>
        private string url;

        public PublishType PublishType
        {
            get
            {
                return PublishType.Update;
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

        public string Url
        {
            set
            {
                // Example: with a container padding width of 20, the URL is fitted to 180. Fitting
                // happens once per set, using the font current at that moment.
                urlLabel.Text = FitUrl(value, 200d - urlContainer.Padding.Width, urlLabel.Font);
                url = value;
            }
        }

        public string PublishNote
        {
            get
            {
                // Read live from the text box, so it reflects whatever the user has typed when the
                // caller asks.
                return this.noteTextBox.Text;
            }
        }

        private void BuildLayout(string name, string path)
        {
            // Five rows, four sized to content and the last taking the remaining space, for the
            // five children added below in the same order.
            SetRowDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
            SetColumnDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Star });

            Label locationTitle = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            locationTitle.HorizontalAlignment = AxStringAlignment.Center;
            locationTitle.Text = Localizer.Translate(StringPool.Get(146064));

            locationLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            locationLabel.HorizontalAlignment = AxStringAlignment.Center;
            // The font is set before fitting, since PathText.Fit measures with it against a 190
            // limit.
            locationLabel.Font = Theme.Current.DefaultFont.UnWP();
            locationLabel.Cursor = Cursors.Hand();
            locationLabel.Text = PathText.Fit(name, path, 190d, locationLabel.Font);
            locationLabel.Click += LocationLabel_Click;
            locationLabel.HoverChanged += LocationLabel_HoverChanged;
            AddChildren(locationTitle, locationLabel);

            Grid urlRow = new Grid();
            // One 36-pixel row. The URL column stretches, and the copy button gets a fixed
            // 31-pixel column.
            urlRow.SetRowDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Pixels(36d, double.MinValue) });
            urlRow.SetColumnDefinitions(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Pixels(31d, double.MinValue) });

            urlContainer = new Container(LayoutAlignment.Start, LayoutAlignment.Fit, default(Thickness));
            urlLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            urlLabel.Font = Theme.Current.DefaultFont.KnWZ();
            urlLabel.SetToolTip(StringPool.Get(136058));
            urlLabel.Cursor = Cursors.Hand();
            urlContainer.Content = urlLabel;
            urlLabel.Click += UrlLabel_Click;
            urlLabel.HoverChanged += UrlLabel_HoverChanged;

            IconButton copyButton = new IconButton(Icons.copy_link, xrnm.wrnp.ncIT, false, false, (Func<IconImage, IconImage>)null);
            copyButton.ToolTip = Localizer.Translate(StringPool.Get(144488));
            copyButton.Margin = new Thickness(0d, 5d, 5d, 5d);
            copyButton.Click += CopyButton_Click;

            urlRow.AddChildren(urlContainer, copyButton);
            urlRow.Margin = new Thickness(0d, 14d, 0d, 44d);
            // UrlRow_Draw paints the border around this row on each draw.
            urlRow.Draw += UrlRow_Draw;
            AddChild(urlRow, true);

            Label noteTitle = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            noteTitle.Text = Localizer.Translate(StringPool.Get(145330));
            noteTitle.Margin = new Thickness(0d, 0d, 0d, 5d);

            noteTextBox = new TextBox();
            noteTextBox.SetReadOnly(false);
            noteTextBox.Font = Theme.Current.InputFont();
            noteTextBox.SetHeight(106d);
            noteTextBox.SetBorderStyle(BorderStyle.FixedSingle);
            noteTextBox.Margin = new Thickness(0d, 0d, 0d, 5d);

            AddChildren(noteTitle, noteTextBox);
        }

        /// <summary>
        /// Swaps the tooltip between two pooled strings, depending on whether the pointer is over
        /// the label.
        /// </summary>
        private void LocationLabel_HoverChanged(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            string toolTip;
            if (!label.IsMouseOver)
            {
                toolTip = StringPool.Get(33088);
            }
            else
            {
                toolTip = StringPool.Get(145396);
            }
            label.SetToolTip(toolTip);
        }

        private void LocationLabel_Click(object sender, ClickEventArgs e)
        {
            ClipboardService.Current().SetText(ProjectLocation);
        }

        /// <summary>
        /// Underlines the URL while it is hovered and restores a plain font when the pointer
        /// leaves.
        /// </summary>
        private void UrlLabel_HoverChanged(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            bool hovered = label.IsMouseOver;
            if (hovered)
            {
                label.Font = label.Font.Underlined();
            }
            else
            {
                label.Font = label.Font.Plain();
            }
        }

        private void UrlLabel_Click(object sender, ClickEventArgs e)
        {
            // Copies the unshortened url field, so a trimmed display still yields the whole value.
            // The field is null until Url is first set.
            ClipboardService.Current().SetText(url);
        }

        private static (List<string>, bool) SplitUrl(object text)
        {
            List<string> parts = new List<string>();
            string[] segments = ((string)text).Split(new[] { '/' }, StringSplitOptions.None);
            string head = string.Concat(segments[0], StringPool.Get(146104));
            string tail;
            string middle;
            bool nameFirst = false;
            if (segments.Length == 3)
            {
                tail = segments[2].Split(new[] { '.' }, StringSplitOptions.None)[0];
                middle = segments[2].Remove(0, tail.Length + 1).Trim();
                nameFirst = true;
            }
            else if (segments.Length == 4)
            {
                middle = segments[2];
                tail = segments[3];
            }
            else
            {
                return (parts, false);
            }
            parts.Add(head);
            parts.Add(tail);
            parts.Add(middle);
            return (parts, nameFirst);
        }

        /// <summary>
        /// Returns an empty string for empty text, or for a URL that SplitUrl cannot split, even if
        /// it would fit. Otherwise the whole text is returned when maxWidth is zero or less, or
        /// when the full measured width fits. In all other cases only the middle part is shortened:
        /// head and tail keep their width, and characters are cut from the end of middle until
        /// middle plus a pooled suffix fits the remaining room.
        /// </summary>
        public static string FitUrl(object text, double maxWidth, object font)
        {
            string result = "";
            if (!TextUtil.HasText(text))
            {
                return result;
            }
            (List<string> parts, bool nameFirst) = SplitUrl(text);
            bool shortened = false;
            if (!CollectionUtil.HasItems<string>(parts))
            {
                return result;
            }
            string head = parts[0];
            string tail = parts[1];
            string middle = parts[2];
            double fullWidth = UIElement.MeasureText(text, font, 10000d, true).Width;
            Size fixedSize = UIElement.MeasureText(string.Concat(head, tail), font, 10000d, true);
            if (maxWidth <= 0d || fullWidth <= maxWidth)
            {
                return (string)text;
            }
            // Example: maxWidth 200, full width 260, and head plus tail at 120 leave 80. If middle
            // with the suffix measures 110, one character is removed and re-measured per pass
            // until the result measures 80 or less.
            double available = maxWidth - fixedSize.Width;
            double middleWidth = UIElement.MeasureText(string.Concat(middle, StringPool.Get(30980)), font, 10000d, true).Width;
            while (middleWidth > available)
            {
                // A middle of three characters or fewer is not cut further; the full text is
                // returned unshortened instead.
                if (middle.Length <= 3)
                {
                    return (string)text;
                }
                // Trim drops any space exposed by the cut, so the suffix does not follow a space.
                middle = middle.Remove(middle.Length - 1).Trim();
                shortened = true;
                middleWidth = UIElement.MeasureText(string.Concat(middle, StringPool.Get(30980)), font, 10000d, true).Width;
            }
            // The suffix is appended only when at least one character was cut, matching the width
            // the loop already allowed for it.
            if (shortened)
            {
                middle = string.Concat(middle, StringPool.Get(30980));
            }
            if (parts.Count == 4)
            {
                nameFirst = true;
            }
            // The three-segment form is rebuilt as head, tail, a pooled separator and middle. The
            // four-segment form is rebuilt as head, middle, another pooled separator and tail.
            if (nameFirst)
            {
                result = string.Concat(head, tail, StringPool.Get(1512), middle);
            }
            else
            {
                result = string.Concat(head, middle, StringPool.Get(28644), tail);
            }
            return result;
        }

        private void UrlRow_Draw(object sender, DrawEventArgs e)
        {
            var g = (Grid)sender;
            var context = e.GetContext();
            // Same border as the team panel's URL box: a 1-wide pen rimmed with 2 on all sides
            // around the whole rectangle, stroked in the theme's primary border colour at alpha 1.
            var pen = new MutablePen(1d, BoxModel.BorderBox);
            pen.rimAt((Rect)g.WholeRectangle(), 2d, Position.All);
            var borderColor = Theme.GetColors().PrimaryBorderColor;
            context.Stroke(borderColor.FromAlpha(1d), pen);
        }
    }

}
