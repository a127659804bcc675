/*
 * Builds a titled panel that lists items next to two links: one clears the selection of every
 * selectable item and the other selects them all. Each list element is tied to a Guid through an
 * element-to-id map. When the dialog is accepted, SelectedIds is filled from that map. In
 * selected-only mode it holds just the ids of the items whose Selected flag is set. Otherwise it
 * holds every id in the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.UIText;
using AxUIKit;
using AxLabel = global::V0H.TextLabel;

namespace Quaratia.Api
{
    public class HTreeView : AxLayout
    {
        /// <summary>
        /// Title shown in the auto-height top row, above the list and links.
        /// </summary>
        private AxLabel __titleLabel;
        private AxGrid __contentGrid;
        private AxListPanel __itemList;
        private AxLinearLayout __linkLayout;
        private readonly bool __selectedOnly;
        /// <summary>
        /// Maps each list element to its id. GetItemId reads it, and the all-items branch of
        /// OnDialogAccepted returns its values directly.
        /// </summary>
        private readonly ElementMap<AxElement, Guid> __itemIds;
        private IEnumerable<Guid> __selectedIds;

        public IEnumerable<Guid> SelectedIds { get => __selectedIds; private set => __selectedIds = value; }

        private void InitializeContent()
        {
            AxGrid grid1;
            AxLinkButton selectNoneLink;
            AxLinkButton selectAllLink;

            grid1 = new AxGrid();
            // One star column with two rows: an auto row sized to its content and a star row that
            // takes the remaining height.
            grid1.ColumnDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
            grid1.RowDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star };
            grid1.Spacing = 10d;

            __titleLabel = new AxLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            __titleLabel.Text = Translator.Instance.Translate(ProtectedStrings.Get(178114));

            __contentGrid = new AxGrid();
            // Star column gives spare width to one item and the auto column sizes to the other.
            __contentGrid.ColumnDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto };
            __contentGrid.RowDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
            __contentGrid.Spacing = 5d;

            __itemList = new AxListPanel();

            __linkLayout = new AxLinearLayout(true, 0d, true, (IEnumerable<AxElement>)null);
            __linkLayout.Spacing = 5d;

            selectNoneLink = new AxLinkButton();
            selectNoneLink.IsLink = true;
            selectNoneLink.Text = Translator.Instance.Translate(ProtectedStrings.Get(178272));
            selectNoneLink.Clicked += OnSelectNoneClicked;

            selectAllLink = new AxLinkButton();
            selectAllLink.IsLink = true;
            selectAllLink.Text = Translator.Instance.Translate(ProtectedStrings.Get(99562));
            selectAllLink.Clicked += OnSelectAllClicked;

            __linkLayout.AddItems(new AxElement[] { selectNoneLink, selectAllLink });
            __contentGrid.AddItems(new AxElement[] { __itemList, __linkLayout });
            grid1.AddItems(new AxElement[] { __titleLabel, __contentGrid });

            Content = grid1;
        }

        private void OnDialogAccepted(object sender, DialogAcceptEventArgs e)
        {
            if (__selectedOnly)
            {
                // This cast throws for any list item that is not ISelectable, whereas the link
                // handlers skip such items.
                IEnumerable<Guid> ids = __itemList.Items
                    .Where(item => ((ISelectable)item).Selected)
                    .Select(GetItemId);
                // Copying into a List fixes the result now; the LINQ query is deferred and would
                // otherwise re-run against whatever the list holds later.
                SelectedIds = new List<Guid>(ids);
            }
            else
            {
                // Ignores selection state and returns every id in the map.
                SelectedIds = __itemIds.Values;
            }
        }

        private void OnSelectNoneClicked(object sender, AxClickEventArgs e)
        {
            // Items that are not ISelectable are left untouched, so mixed lists are allowed here.
            foreach (AxElement item in __itemList.Items)
            {
                if (item is ISelectable selectable)
                    selectable.Selected = false;
            }
        }

        private void OnSelectAllClicked(object sender, AxClickEventArgs e)
        {
            foreach (AxElement item in __itemList.Items)
            {
                if (item is ISelectable selectable)
                    selectable.Selected = true;
            }
        }

        private Guid GetItemId(AxElement item)
        {
            return __itemIds[item];
        }
    }
}
