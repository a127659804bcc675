/*
 * Offers a choice between Sequence and Bucket flow styles as two radio buttons in a group box,
 * with Sequence preselected, and exposes the choice through Style.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Scripting;
using Quaratia.Widgets;
using Quaratia.Localization;
using Label = global::V0H.TextLabel;
using StackPanel = global::Jne.WnS<global::GnV.JnP>;
using BoxPanel = global::H4h.k4c;

namespace QuaratiaMasterGenerator
{
    public class PageGroupOptionsPanel : BoxPanel
    {
        RadioButton _sequenceButton;
        FlowStyle _style;

        public PageGroupOptionsPanel()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            StackPanel mainPanel = new StackPanel(true, 0, true, null);
            mainPanel.zsCZ(10);

            Label descriptionLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            descriptionLabel.Text = Localizer.Translate(StringTable.Get(165940));

            GroupBox styleGroupBox = new GroupBox();
            styleGroupBox.Text = Localizer.Translate(StringTable.Get(165992));

            RadioGroup styleRadioGroup = new RadioGroup();

            StackPanel buttonPanel = new StackPanel(true, 0, true, null);
            buttonPanel.zsCZ(2);

            _sequenceButton = new RadioButton("", ControlSize.Regular, true, false, false, true);
            _sequenceButton.Text = Localizer.Translate(StringTable.Get(166020));
            _sequenceButton.Selected = true;

            RadioButton bucketButton = new RadioButton("", ControlSize.Regular, true, false, false, true);
            bucketButton.Text = Localizer.Translate(StringTable.Get(166040));

            buttonPanel.AddControlRange(new Widget[] { _sequenceButton, bucketButton });
            styleRadioGroup.Add(buttonPanel, true);
            styleGroupBox.Add(styleRadioGroup, true);
            mainPanel.AddControlRange(new Widget[] { descriptionLabel, styleGroupBox });

            Content = mainPanel;
        }

        void _styleButton_Changed(object sender, CheckedEventArgs e)
        {
            // Any state other than the sequence button being selected maps to Bucket.
            Style = _sequenceButton.Selected ? FlowStyle.Sequence : FlowStyle.Bucket;
        }

        void Dialog_Shown(object sender, EventArgs e)
        {
            _sequenceButton.Focus();
        }

        public FlowStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }
    }
}
