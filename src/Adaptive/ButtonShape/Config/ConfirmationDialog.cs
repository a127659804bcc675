/*
 * Lets the user choose an existing group name or type a new one, then keeps the result in
 * CurrentGroup. InitializeLayout places a title label above a row that holds a label and an
 * editable combo box. The combo box is filled from Groups and starts with the text of
 * CurrentGroup. OnShown puts keyboard focus in the combo box, and OnClosing copies the box's text
 * back into CurrentGroup.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Localization;
using Label = global::V0H.TextLabel;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;
using StackPanel = global::Jne.WnS<global::GnV.JnP>;

namespace Adaptive.ButtonShape.Config
{
    public class ConfirmationDialog : Form
    {
        private readonly IEnumerable<string> _groups;
        private string _currentGroup;
        private ComboBox _groupComboBox;

        private void OnShown(object sender, EventArgs e)
        {
            _groupComboBox.Focus();
        }

        private void OnClosing(object sender, ClosingEventArgs e)
        {
            // This reads the combo box text, not a selected item, so a typed name that is not in
            // Groups is kept too. It runs on every close, whatever the dialog result.
            CurrentGroup = _groupComboBox.Text;
        }

        public IEnumerable<string> Groups
        {
            get { return _groups; }
        }

        public string CurrentGroup
        {
            get { return _currentGroup; }
            private set { _currentGroup = value; }
        }

        private void InitializeLayout()
        {
            StackPanel contentPanel = new StackPanel(true, 0d, true, null);
            contentPanel.zsCZ(10d);

            Label titleLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            titleLabel.Text = Localizer.Translate(StringTable.Get(113158));

            Grid groupPanel = new Grid();
            groupPanel.nshJ(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.Fit });
            groupPanel.Oshq(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.Fit, MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            groupPanel.eshP(5d);

            Label groupLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            groupLabel.Text = Localizer.Translate(StringTable.Get(86582));

            // Items and Text are read from Groups and CurrentGroup at build time, so both must be
            // set before InitializeLayout runs. AllowNewItems lets the user enter a name that is
            // not in the list.
            _groupComboBox = new ComboBox
            {
                Items = Groups,
                Text = CurrentGroup,
                IsEditable = true,
                AutoComplete = true,
                AllowNewItems = true,
                IsReadOnly = false
            };

            // The label and the combo box are added in that order to the two-column row.
            groupPanel.AddControls(new Control[] { groupLabel, _groupComboBox });
            contentPanel.AddControls(new Control[] { titleLabel, groupPanel });
            Content = contentPanel;
        }
    }
}
