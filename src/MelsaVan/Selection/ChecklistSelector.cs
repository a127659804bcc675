/*
 * Builds a panel that lists check items next to buttons that clear or select them all, and reports
 * item ids when the dialog closes. Each check item control maps to a Guid in _itemIds, and
 * GetItemId reads that map. On acceptance, OnAccepted either collects the ids of checked items or,
 * when _allowSelection is false, reports every id in the map regardless of check state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Platform;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using Label = global::V0H.TextLabel;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;
using StackPanel = global::Jne.WnS<global::GnV.JnP>;
using ContentPanel = global::H4h.k4c;

namespace MelsaVan.Selection
{
    /// <summary>
    /// Shows a list of check items with "select all" and "clear all" buttons and
    /// reports the ids of the chosen items.
    /// </summary>
    public class ChecklistSelector : ContentPanel
    {
        private Label _titleLabel;
        private Grid _contentGrid;
        private CheckList _checkList;
        private StackPanel _buttonsPanel;
        /// <summary>
        /// When false, check states are ignored and every mapped id is reported.
        /// </summary>
        private readonly bool _allowSelection;
        /// <summary>
        /// Maps each check item control to its id. OnAccepted needs an entry for every checked item
        /// it reads.
        /// </summary>
        private readonly OrderedMap<UiElement, Guid> _itemIds;
        private IEnumerable<Guid> _selectedIds;

        private void InitializeLayout()
        {
            Grid root = new Grid();
            root.Oshq(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            root.nshJ(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.Fit, MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            root.eshP(10d);

            Label title = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.Text = Localizer.Translate(StringTable.Get(174006));
            _titleLabel = title;

            // The inner grid holds the check list first and the button stack second.
            Grid contentGrid = new Grid();
            contentGrid.Oshq(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion, MelsaVan.Models.Grid.GridTrackSize.Fit });
            contentGrid.nshJ(new MelsaVan.Models.Grid.GridTrackSize[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            contentGrid.eshP(5d);
            _contentGrid = contentGrid;

            _checkList = new CheckList();

            StackPanel buttonsPanel = new StackPanel(true, 0d, true, (IEnumerable<UiElement>)null);
            buttonsPanel.zsCZ(5d);
            _buttonsPanel = buttonsPanel;

            Button clearAllButton = new Button();
            clearAllButton.SetAutoSize(true);
            clearAllButton.Text = Localizer.Translate(StringTable.Get(174164));
            clearAllButton.Click += OnClearAllClicked;

            Button selectAllButton = new Button();
            selectAllButton.SetAutoSize(true);
            selectAllButton.Text = Localizer.Translate(StringTable.Get(100478));
            selectAllButton.Click += OnSelectAllClicked;

            // Clear all is added before select all in the button stack.
            _buttonsPanel.AddControls(new UiElement[] { clearAllButton, selectAllButton });
            _contentGrid.AddControls(new UiElement[] { _checkList, _buttonsPanel });
            root.AddControls(new UiElement[] { _titleLabel, _contentGrid });
            Content = root;
        }

        public IEnumerable<Guid> SelectedIds
        {
            get
            {
                return _selectedIds;
            }
            private set
            {
                _selectedIds = value;
            }
        }

        private void OnAccepted(object sender, DialogClosingEventArgs e)
        {
            if (_allowSelection)
            {
                // The direct cast expects every item to be a CheckItem, whereas the button
                // handlers skip other controls.
                IEnumerable<Guid> ids = _checkList.Items
                    .Where(control => ((CheckItem)control).Selected)
                    .Select(GetItemId);
                // Copying into a list fixes the result at close time. Otherwise the deferred query
                // would reread check states each time SelectedIds is enumerated.
                SelectedIds = new List<Guid>(ids);
            }
            else
            {
                // Reports the map's values as they are; no copy is made here.
                SelectedIds = _itemIds.Values;
            }
        }

        /// <summary>
        /// Unchecks every CheckItem and skips any other control. Only check state changes, and
        /// OnAccepted reads it later.
        /// </summary>
        private void OnClearAllClicked(object sender, ClickEventArgs e)
        {
            foreach (UiElement control in _checkList.Items)
            {
                CheckItem item = control as CheckItem;
                if (item != null)
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// The same loop as clear all, but it checks each CheckItem.
        /// </summary>
        private void OnSelectAllClicked(object sender, ClickEventArgs e)
        {
            foreach (UiElement control in _checkList.Items)
            {
                CheckItem item = control as CheckItem;
                if (item != null)
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// Looks up the id through the _itemIds indexer, so every control passed in must already
        /// have an entry.
        /// </summary>
        private Guid GetItemId(UiElement control)
        {
            return _itemIds[control];
        }
    }
}
