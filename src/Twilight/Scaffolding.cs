/*
 * Builds a two-column panel with a sidebar of controls on the left and a results area on the
 * right, which Load fills with the embedded samples. Choosing one of two radio options resets the
 * fill picker to the palette's background colour or to its alternate background colour. Load
 * clears the results area, lays out every embedded entry whose key ends in ".sample" as a rich
 * text document, and shows a grid row with the sample's name, a preview and its colours as hex
 * strings. It also gathers the same names and colours into a plain-text report, shown in a
 * read-only area placed alongside the grid. BuildLayout must run before any handler fires, because
 * the handlers use the fields it assigns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Quaratia.Client;
using Quaratia.Client.Drawing;
using Quaratia.Client.Layout.Standard;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Layout;
using Quaratia.Platform.RichTextServices;
using ClickEventArgs = global::C20.a2t;
using StackLayout = global::Quaratia.Platform.StackPanel;

namespace Twilight
{
    public class Scaffolding : Panel
    {
        private GridPanel _table;
        private FillPicker _fillPicker;
        private RadioButton _primaryOption;
        private RadioButton _secondaryOption;
        private RadioGroup _optionGroup;

        private void BuildLayout()
        {
            var layout = new GridPanel();
            layout.Padding = new Thickness(10d, 10d, 10d, 10d);
            layout.Spacing = 10d;
            // The Auto column sizes the sidebar to its content, and the Fill column gives the
            // remaining width to the results area.
            layout.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            layout.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });

            var sidebar = new StackLayout(true, 0d, true, null);

            var table = new GridPanel();
            // Provides two Fill rows, one for each of the two pages that HandleLoadSamples adds.
            table.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Fill });
            table.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Fill });
            _table = table;

            _primaryOption = new RadioButton("Option 1", ControlSize.Regular, true, true, false, true);
            _secondaryOption = new RadioButton("Option 2", ControlSize.Regular, true, false, false, true);

            var options = new StackLayout(true, 0d, true, null);
            options.SetChildren(new Control[] { _primaryOption, _secondaryOption });

            _optionGroup = new RadioGroup();
            _optionGroup.AddChild(options, true);
            _optionGroup.SelectionChanged += HandleOptionChanged;
            sidebar.AddChild(_optionGroup, true);

            var fillPicker = new FillPicker(new List<ColorSwatch>(), new List<FillValue>(), new List<GradientFill>(), new List<ImageFill>(), null, false);
            fillPicker.ShowsNoFill = false;
            // Starts with the same colour that HandleOptionChanged assigns when the primary option
            // is selected.
            fillPicker.Value = new FillValue(FlatUIPalette.Current.GetBackgroundColor());
            _fillPicker = fillPicker;
            sidebar.AddChild(_fillPicker, true);

            var openButton = new TextButton("Open", ControlSize.Regular, false, true, ControlContext.Panel);
            openButton.Click += HandleOpenReport;
            sidebar.AddChild(openButton, true);

            var loadButton = new TextButton("Load", ControlSize.Regular, false, true, ControlContext.Panel);
            loadButton.Click += HandleLoadSamples;
            sidebar.AddChild(loadButton, true);

            layout.SetChildren(new Control[] { sidebar, _table });
            AddChild(layout, true);
        }

        private void HandleOptionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any selection that matches neither button leaves the picker's value unchanged.
            if (_optionGroup.SelectedItem == _secondaryOption)
            {
                _fillPicker.Value = new FillValue(FlatUIPalette.Current.GetAlternateBackgroundColor());
            }
            else if (_optionGroup.SelectedItem == _primaryOption)
            {
                _fillPicker.Value = new FillValue(FlatUIPalette.Current.GetBackgroundColor());
            }
        }

        private void HandleLoadSamples(object sender, ClickEventArgs e)
        {
            // Clearing first means repeated Load clicks replace the two pages instead of stacking
            // more of them.
            _table.Clear();

            var grid = new GridPanel();
            grid.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Auto });
            // Only accepted samples advance the counter, so rows are inserted at 0, 1, 2 in order,
            // with no gaps for skipped entries.
            int row = 0;
            var report = new StringBuilder();

            foreach (var sample in EmbeddedSamples.All)
            {
                // Entries without the suffix produce neither a grid row nor a report line.
                if (!sample.Key.EndsWith(".sample"))
                {
                    continue;
                }

                var document = RichTextDocument.Load(sample.Value);
                // Each sample gets its own graphics object, and its document is laid out before it
                // is used for the preview and before its colours are read.
                var graphics = Application.TextRenderer.CreateGraphics(LineHeightOptions.Default);
                document.Layout(graphics, null);

                var nameLabel = new IconTextButton("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                // Strips the suffix for display, so the key "intro.sample" is shown as "intro".
                nameLabel.Text = sample.Key.Replace(".sample", "");
                var preview = new TextButton(document, DrawingSize.Empty, false, true, null);
                var colors = new StackLayout(true, 0d, true, null);
                // Each report line is the sample name followed by a space and a hex string for
                // every colour, ended by AppendLine below.
                report.Append(string.Format("{0}", nameLabel.Text));

                foreach (var color in document.GetColors())
                {
                    var colorRow = new StackLayout(false, 0d, true, null);
                    var swatch = new Control();
                    // The swatch is a fixed 10 by 10 control placed to the left of its hex label.
                    swatch.Size = new DrawingSize(10d, 10d);
                    var colorLabel = new IconTextButton("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                    colorLabel.BorderStyle = BorderStyle.FixedSingle;
                    colorLabel.Padding = new Thickness(2d);
                    colorLabel.Text = color.ToHexString();
                    colorRow.SetChildren(new Control[] { swatch, colorLabel });
                    report.Append(" " + color.ToHexString());
                    colors.AddChild(colorRow, true);
                }

                report.AppendLine();
                // With Auto, Fill and Auto columns, the name and the colour list fit their content
                // while the preview takes the remaining width, all aligned to the top of the row.
                grid.InsertRow(row++, GridSizing.GridSize.Auto, CellAlignment.Top, new Control[] { nameLabel, preview, colors });
            }

            var reportPage = new MenuPage();
            reportPage.IsExpanded = true;
            var reportBox = new TextArea();
            reportBox.Font = new DrawingFont("Monospace", 10d);
            reportBox.IsReadOnly = true;
            reportBox.Text = report.ToString();
            reportPage.Content = reportBox;
            // Fixes the report page at 80 units high, so a long report scrolls or clips inside the
            // text area rather than growing the page.
            reportPage.Height = 80d;
            _table.AddChild(reportPage, true);

            var gridPage = new MenuPage();
            gridPage.IsExpanded = true;
            gridPage.Content = grid;
            _table.AddChild(gridPage, true);
        }

        private void HandleOpenReport(object sender, ClickEventArgs e)
        {
            // Starts a process on report.txt in the application's temporary folder.
            Process.Start(Path.Combine(Application.Environment.AppTemporaryPath, "report.txt"));
        }
    }
}
