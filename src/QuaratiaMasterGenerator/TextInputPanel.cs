/*
 * Shows a caption label above a text box and copies the box's text into Value on each change.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.Platform;
using Quaratia.Widgets;
using Quaratia.Localization;
using Label = global::V0H.TextLabel;
using StackPanel = global::Jne.WnS<global::GnV.JnP>;
using BoxPanel = global::H4h.k4c;

namespace QuaratiaMasterGenerator
{
    public class TextInputPanel : BoxPanel
    {
        GridPanel _layoutGrid;
        Label _captionLabel;
        TextBox _valueTextBox;
        string _value;

        void InitializeComponent()
        {
            _layoutGrid = new GridPanel();
            _layoutGrid.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
            _layoutGrid.SetColumns(new[] { GridSizing.GridSize.Fill });
            _layoutGrid.Margin = new Thickness(10, 10, 10, 0);
            _layoutGrid.RowSpacing = 5;

            StackPanel captionPanel = new StackPanel(true, 0, true, null);
            captionPanel.zsCZ(5);

            _captionLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            _captionLabel.Text = Localizer.Translate(StringTable.Get(166070));
            _captionLabel.WordWrap = true;

            _valueTextBox = new TextBox();
            _valueTextBox.TextChanged += new EventHandler(_valueTextBox_TextChanged);

            captionPanel.AddControl(_captionLabel, true);
            _layoutGrid.AddRange(new Widget[] { captionPanel, _valueTextBox });

            Content = _layoutGrid;
        }

        void _valueTextBox_TextChanged(object sender, EventArgs e)
        {
            // Value follows each edit, so it holds whatever the box last contained.
            Value = _valueTextBox.Text;
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
