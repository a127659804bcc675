/*
 * Shows a spec generation control's content list as list box rows, one row per recognized entry,
 * and keeps a list of content pairs in the same order as the rows. Setting SpecGenControl replaces
 * all rows from the control's contents. The move overrides reorder rows and pairs together,
 * because pairs are looked up by row index. The multi-item move also reports the change through
 * OnUpdateServer.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Linq;

using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.SpecGen;
using Quaratia.Constants;
using Quaratia.Utils;

namespace ViewsClient.Views
{
    public class SpecGenSideView : ListBoxTextControl
    {
        /// <summary>
        /// Index-aligned with the rows: both move methods read and reorder entries by the row
        /// index.
        /// </summary>
        private List<Pair<ContentType, object>> _Contents;

        private SpecGenControl m_SpecGenControl;
        public SpecGenControl SpecGenControl
        {
            get
            {
                return m_SpecGenControl;
            }
            // value must not be null, since its Contents is read right away. The field is set
            // first because InitializeContents reads names from m_SpecGenControl.
            set
            {
                m_SpecGenControl = value;
                Contents = value.Contents;
            }
        }

        private List<Pair<ContentType, object>> Contents
        {
            set
            {
                // Clearing and refilling inside one BeginUpdate/EndUpdate pair batches the
                // changes. Rows are copied to a list first, so the loop does not walk Items while
                // removing from it.
                ListModel.BeginUpdate(true);

                foreach (ContentItem item in CollectionUtil.ToList<ContentItem>(Items))
                    RemoveItem(item);

                if (value != null)
                {
                    _Contents = value;
                    InitializeContents();
                }
                else
                {
                    // A null value leaves an empty list rather than null, so later moves index
                    // into a valid list.
                    _Contents = new List<Pair<ContentType, object>>();
                }

                ListModel.EndUpdate();
            }
        }

        /// <summary>
        /// Each recognized content type adds one small, near-aligned row labeled with a name plus a
        /// translated suffix. WidgetTable entries must carry a MasterItem and PageNote entries an
        /// AxWidget in Second, or the casts throw. The other types take names from m_SpecGenControl
        /// and ignore Second.
        /// </summary>
        private void InitializeContents()
        {
            foreach (Pair<ContentType, object> item in _Contents)
            {
                switch (item.First)
                {
                    case ContentType.Screenshot:
                        AddItem(new TextRun(m_SpecGenControl.DiagramName + " " + LanguageManager.Translate("(Screenshot)"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.WidgetTable:
                        MasterItem widgetTable = (MasterItem)item.Second;
                        AddItem(new TextRun(widgetTable.Header + " " + LanguageManager.Translate("(Table)"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.MasterList:
                        AddItem(new TextRun(m_SpecGenControl.PageName + " " + LanguageManager.Translate("(List of Masters)"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.MasterUsage:
                        AddItem(new TextRun(m_SpecGenControl.MasterName + " " + LanguageManager.Translate("(Where Used)"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.PageNote:
                        AxWidget widget = (AxWidget)item.Second;
                        AddItem(new TextRun(widget.Name + " " + LanguageManager.Translate("Page Notes"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.PageInteractions:
                        AddItem(new TextRun(LanguageManager.Translate("Page Interactions"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                    case ContentType.ColumnBreak:
                        AddItem(new TextRun(LanguageManager.Translate("Column Break"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true));
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the single selected row by offset; e.g. selection 2 with offset -1 ends at 1.
        /// Nothing happens without a selection or when the target leaves 0..Count-1. The pair at
        /// the old index then moves the same way, keeping rows and pairs aligned.
        /// </summary>
        protected override void MoveSelectedItem(int offset)
        {
            int selectedIndex = SelectedIndex;

            if (selectedIndex < 0)
                return;

            int newIndex = selectedIndex + offset;

            if (newIndex <= -1 || newIndex >= ListModel.Count)
                return;

            ContentItem item = SelectedItem;
            RemoveItem(item);
            InsertItem(newIndex, item);
            SelectedIndex = newIndex;

            Pair<ContentType, object> content = _Contents[selectedIndex];
            _Contents.RemoveAt(selectedIndex);
            _Contents.Insert(newIndex, content);
        }

        protected override void MoveSelectedItemsTo(int targetIndex)
        {
            if (CollectionUtil.IsEmpty(ListModel))
                return;

            using (BeginUpdate(true))
            {
                List<int> indecies = CollectionUtil.ToList<int>(ListModel.SelectedIndices);
                // Reversed so rows are gathered from highest index to lowest; inserting each at
                // the same index then leaves the lowest first, keeping the original order.
                indecies.Reverse();

                // Calculate the proper target index by taking into account the items
                // currently in the selection that will be removed.

                int index = targetIndex - indecies.Count(i => i < targetIndex);

                // Example: selection 1 and 3 with target 5 gives index 5 - 2 = 3. After removal,
                // the row from 3 goes in at 3, then the row from 1 at 3, leaving them at 3 and 4
                // in their original order.
                List<ContentItem> items = indecies.Select(i => ListModel.GetItem(i)).ToList();
                // Pairs are read by the same indices before anything is removed, so they line up
                // with the gathered rows.
                List<Pair<ContentType, object>> notes = indecies.Select(i => _Contents[i]).ToList();

                foreach (ContentItem item in items)
                    RemoveItem(item);

                foreach (ContentItem item in items)
                    InsertItem(index, item);

                // Removing by value rather than index avoids the index shifts that each earlier
                // removal causes; List.Remove drops the first equal element.
                foreach (Pair<ContentType, object> content in notes)
                    _Contents.Remove(content);

                foreach (Pair<ContentType, object> content in notes)
                    _Contents.Insert(index, content);

                // Selects the moved block, starting at index.
                SelectRange(index, index + SelectedItems.Count - 1);

                // The server is notified only after rows and pairs are both reordered, still
                // inside the update scope.
                OnUpdateServer(EventArgs.Empty);
            }
        }
    }
}
