/*
 * Shows a three-column item list next to four buttons that mark the selected row, or every row, as
 * included or excluded. The first cell of each row shows the status text, and _includedIds follows
 * the same changes. On closing, that list becomes SelectedIds unless it is empty.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using QuaratiaRP.Ui;
using Quaratia.Localization;
using V0H;
using ClickEventArgs = global::C20.a2t;
using StackPanel = QuaratiaRP.Ui.StackPanel;
using GridPanel = QuaratiaRP.Ui.GridPanel;
using UiControl = GnV.JnP;
using ClosingEventArgs = h2J.VariableEventArgs;
using Thickness = global::Quaratia.RectD;

namespace QuaratiaRP.Views.Dialogs
{
    public class ItemInclusionPanel : DialogContent
    {
        private static readonly string IncludedText = Localizer.Translate(EncodedStrings.Get(176688));
        private static readonly string ExcludedText = Localizer.Translate(EncodedStrings.Get(176722));

        private GridPanel _contentGrid;
        private ColumnListView _itemList;
        /// <summary>
        /// Links each list row to its item id; the row handlers look the selected row up here, so
        /// every row shown needs an entry.
        /// </summary>
        private readonly BiMap<UiControl, Guid> _idsByRow;
        private List<Guid> _includedIds;

        public List<Guid> SelectedIds { get; private set; }

        private void InitializeComponent()
        {
            var mainGrid = new GridPanel();
            mainGrid.SetColumns(new[] { TrackSize.Fill });
            mainGrid.SetRows(new[] { TrackSize.Auto, TrackSize.Fill });
            mainGrid.SetSpacing(5d);

            var headerLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            headerLabel.SetAutoSize(true);
            headerLabel.Text = Localizer.Translate(EncodedStrings.Get(175970));

            _contentGrid = new GridPanel();
            _contentGrid.SetColumns(new[] { TrackSize.Fill, TrackSize.Fixed(180d, double.MinValue) });
            _contentGrid.SetRows(new[] { TrackSize.Fill });
            _contentGrid.SetSpacing(5d);

            _itemList = new ColumnListView();
            _itemList.Header = new[]
            {
                Localizer.Translate(EncodedStrings.Get(92402)),
                Localizer.Translate(EncodedStrings.Get(162976)),
                Localizer.Translate(EncodedStrings.Get(174804))
            };

            var buttonAlignPanel = new AlignPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            buttonAlignPanel.VerticalAlignment = LayoutAlignment.Near;

            var buttonStack = new StackPanel(true, 0d, true, null);
            buttonStack.SetSpacing(5d);

            var includeButton = new PushButton();
            includeButton.SetAutoSize(true);
            includeButton.Text = Localizer.Translate(EncodedStrings.Get(176688));
            includeButton.AddClickHandler(OnIncludeClicked);

            var excludeButton = new PushButton();
            excludeButton.SetAutoSize(true);
            excludeButton.Text = Localizer.Translate(EncodedStrings.Get(176722));
            excludeButton.AddClickHandler(OnExcludeClicked);

            var includeAllButton = new PushButton();
            includeAllButton.SetAutoSize(true);
            includeAllButton.Text = Localizer.Translate(EncodedStrings.Get(176756));
            includeAllButton.AddClickHandler(OnIncludeAllClicked);

            var excludeAllButton = new PushButton();
            excludeAllButton.SetAutoSize(true);
            excludeAllButton.Text = Localizer.Translate(EncodedStrings.Get(176800));
            excludeAllButton.AddClickHandler(OnExcludeAllClicked);

            buttonStack.AddRange(new UiControl[] { includeButton, excludeButton, includeAllButton, excludeAllButton });
            buttonAlignPanel.Add(buttonStack, true);
            _contentGrid.AddRange(new UiControl[] { _itemList, buttonAlignPanel });
            mainGrid.AddRange(new UiControl[] { headerLabel, _contentGrid });
            Content = mainGrid;
        }

        private void OnClosing(object sender, ClosingEventArgs e)
        {
            // With nothing included, SelectedIds keeps whatever value it already had rather than
            // becoming an empty list.
            if (_includedIds.Count == 0)
            {
                return;
            }
            SelectedIds = _includedIds;
        }

        private void OnIncludeClicked(object sender, ClickEventArgs e)
        {
            var row = _itemList.GetSelectedItem();
            if (row == null)
            {
                return;
            }
            ((TextLabel)row.GetChild(0)).Text = IncludedText;
            // The Contains check keeps ids unique, so clicking Include twice on one row adds its
            // id once.
            if (!_includedIds.Contains(_idsByRow[row]))
            {
                _includedIds.Add(_idsByRow[row]);
            }
        }

        private void OnExcludeClicked(object sender, ClickEventArgs e)
        {
            var row = _itemList.GetSelectedItem();
            if (row == null)
            {
                return;
            }
            ((TextLabel)row.GetChild(0)).Text = ExcludedText;
            // Remove does nothing when the id is absent, so excluding a row that is already
            // excluded changes only its label.
            _includedIds.Remove(_idsByRow[row]);
        }

        private void OnIncludeAllClicked(object sender, ClickEventArgs e)
        {
            foreach (var row in _itemList.Items)
            {
                ((TextLabel)row.GetChild(0)).Text = IncludedText;
            }
            // Builds a new list of every mapped id instead of editing the old one, so a list
            // already handed to SelectedIds is left as it was.
            _includedIds = new List<Guid>(_idsByRow.Values);
        }

        private void OnExcludeAllClicked(object sender, ClickEventArgs e)
        {
            // Also a new list, so an earlier SelectedIds reference keeps its contents.
            _includedIds = new List<Guid>();
            foreach (var row in _itemList.Items)
            {
                ((TextLabel)row.GetChild(0)).Text = ExcludedText;
            }
        }
    }
}
