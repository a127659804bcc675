/*
 * Lists items for the user to pick from; a click on a row ends the dialog with that item's id. The
 * clicked label's text is trimmed and one trailing marker character is removed. The result is
 * looked up by name to get the id, stored as the output SelectedId, and then the host dialog is
 * accepted.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using QuaratiaRP.Ui;
using Quaratia.Localization;
using V0H;
using GridPanel = QuaratiaRP.Ui.GridPanel;
using UiControl = GnV.JnP;
using PickerData = VJc.ProjectDocument;
using DialogInput = k4n.n4f;
using DialogOutput = KZs.PersistentPropertyAttribute;
using ItemClickedEventArgs = k2n.VariableEventArgs<GnV.JnP>;

namespace QuaratiaRP.Views.Dialogs
{
    public class ItemPickerPanel : DialogContent
    {
        private TextLabel _messageLabel;
        private ItemListControl _itemList;
        private readonly Dictionary<string, Guid> _idsByName;
        private readonly PickerData _data;
        private readonly List<Guid> _itemIds;

        [DialogInput]
        public PickerData Data => _data;

        [DialogInput]
        public List<Guid> ItemIds => _itemIds;

        [DialogOutput]
        public Guid SelectedId { get; private set; }

        private void InitializeComponent()
        {
            var mainGrid = new GridPanel();
            mainGrid.SetRows(new[] { TrackSize.Auto, TrackSize.Fill });
            mainGrid.SetColumns(new[] { TrackSize.Fill });
            mainGrid.SetSpacing(5d);

            _messageLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            _messageLabel.Text = Localizer.Translate(EncodedStrings.Get(176878));
            _messageLabel.Visible = false;

            _itemList = new ItemListControl();
            _itemList.AddItemClickedHandler(OnItemClicked);

            mainGrid.AddRange(new UiControl[] { _messageLabel, _itemList });
            Content = mainGrid;
        }

        private void OnShown(object sender, EventArgs e)
        {
            _itemList.Focus();
        }

        private void OnItemClicked(object sender, ItemClickedEventArgs e)
        {
            // Marks the click as handled before the lookup, so the list does not process it
            // further.
            e.Handled = true;
            string name = ((TextLabel)e.Value).Text.Trim();
            // Drops only the last character when the trimmed name ends with the suffix, so the
            // text matches the keys in _idsByName.
            if (name.EndsWith(EncodedStrings.Get(162)))
            {
                name = name.Substring(0, name.Length - 1);
            }
            // The dictionary indexer throws KeyNotFoundException for an unknown name, and in that
            // case Accept is not reached.
            SelectedId = _idsByName[name];
            GetHostDialog().Accept();
        }
    }
}
