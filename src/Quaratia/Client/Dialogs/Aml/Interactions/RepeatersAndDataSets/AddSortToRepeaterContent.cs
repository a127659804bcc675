/*
 * Edits one sort rule for a repeater: which column to sort by, which sort type to use, the sort
 * order (plain or toggling), and a sort-mode checkbox. The constructor builds the controls and
 * fills the fixed option lists. updateControlsFromModel then loads the column list and copies the
 * model's values into the controls. Each control's change handler writes its choice back through
 * private properties that forward to Model. SortOrderExtensions supplies the order options, and
 * the order popup treats a SortOrder's integer value as its position in that list.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Client.Dialogs.Aml.Interactions;
using Quaratia.Platform;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using Quaratia.Utils;

namespace Quaratia.Client.Dialogs.Aml.Interactions.RepeatersAndDataSets
{
    public class AddSortToRepeaterContent : SmartContent<AddSortToRepeaterModel>
    {
        /// <summary>
        /// Kept so updateControlsFromModel can turn the model's sort type string into a popup
        /// index; it comes from the same call that fills SortTypePopup, so the two lists should
        /// line up.
        /// </summary>
        private readonly List<String> sortTypeStringList;
        private AComboBoxContent ColumnPopup;
        private AComboBoxContent SortTypePopup;
        private AComboBoxContent SortOrderPopup;
        private ACheckBoxContent SortMode;

        public AddSortToRepeaterContent()
        {
            InitializeControls();

            SortTypePopup.SetOptions(AddSortToRepeaterInfo.GetSortTypeStringList());
            sortTypeStringList = AddSortToRepeaterInfo.GetSortTypeStringList().ToList();
            // Passing true adds the two toggle entries, so the popup shows four orders: Ascending,
            // Descending, ToggleAsc, ToggleDesc.
            SortOrderPopup.SetOptions(SortOrderExtensions.ToText(true));
        }

        private void InitializeControls()
        {
            Content = new ScrolledViewerContent(true, 14, true, (IEnumerable<IContent>)null);

            ColumnPopup = new AComboBoxContent
            {
                IsEditable = false,
                IsStretched = true,
                IsSearchable = false,
                IsCompact = true
            };
            ColumnPopup.AddEventHandlerOnIndexChanged(OnColumnIndexChanged);
            Content.AddChild(LabeledContent.Create(StringConstants.Column, ColumnPopup, true), true);

            // One auto-sized row and two columns with identical stretch settings put the sort type
            // and sort order fields side by side with equal widths.
            GridLayout l = new GridLayout(
                new[] { RelativeSize.AutoSize },
                new[] { RelativeSize.Stretch(1, 40, 200), RelativeSize.Stretch(1, 40, 200) });
            l.SetGridRowSpacings(18);

            SortTypePopup = new AComboBoxContent
            {
                IsEditable = false,
                IsStretched = true,
                IsSearchable = false,
                IsCompact = true
            };
            SortTypePopup.AddEventHandlerOnIndexChanged(OnSortTypeSelection);

            SortOrderPopup = new AComboBoxContent
            {
                IsEditable = false,
                IsStretched = true,
                IsSearchable = false,
                IsCompact = true
            };
            SortOrderPopup.AddEventHandlerOnIndexChanged(OnSortOrder);

            l.AddControls(new IContent[]
            {
                LabeledContent.Create(StringConstants.SortType, SortTypePopup, true),
                LabeledContent.Create(StringConstants.SortOrder, SortOrderPopup, true)
            });
            Content.AddChild(l, true);

            SortMode = new ACheckBoxContent(StringConstants.MorphedSortMode, ControlSize.Regular, true, false, false, true);
            SortMode.AddEventHandlerOnValueChanged(SortModeSelectionChanged);
            Content.AddChild(SortMode, true);
        }

        /// <summary>
        /// Returns early without a model. The column options must be set before any SelectedIndex
        /// is assigned, because the indexes refer to those options.
        /// </summary>
        protected override void updateControlsFromModel()
        {
            if (Model == null)
            {
                return;
            }

            // The column list is copied once so the popup options and the indexes used below come
            // from the same sequence.
            List<Pair<Guid, string>> columns = Model.ColumnList.ToList();
            List<string> columnItems = columns.Select(info => info.Second).ToList();

            ColumnPopup.SetOptions(columnItems);

            Guid columnId = Model.ColumnId;
            bool found = false;
            if (columnId != Guid.Empty)
            {
                // First pass: look for the stored column id and take that column's name.
                for (int i = 0; i < columns.Count; i++)
                {
                    if (columns[i].First == columnId)
                    {
                        ColumnPopup.SelectedIndex = i;
                        ColumnName = columns[i].Second;
                        found = true;
                        break;
                    }
                }

                // Second pass, which runs whenever the id is non-empty: if a column has the stored
                // name, its index and id win. For example, if the id matches nothing but the name
                // "Price" is at index 2, index 2 is selected and ColumnId becomes that column's
                // id.
                for (int i = 0; i < columns.Count; i++)
                {
                    if (columns[i].Second == ColumnName)
                    {
                        ColumnPopup.SelectedIndex = i;
                        Model.ColumnId = columns[i].First;
                        found = true;
                        break;
                    }
                }
            }

            // Falls back to the first column; this assumes the list holds at least one column.
            if (!found)
            {
                ColumnPopup.SelectedIndex = 0;
                Model.ColumnId = columns[0].First;
                ColumnName = columns[0].Second;
            }

            // IndexOf gives -1 when the model's type string is not among the options.
            SortTypePopup.SelectedIndex = sortTypeStringList.IndexOf(AddSortToRepeaterInfo.SortTypeToString(Type));
            // Toggle true with Ascending false selects the index equal to SortOrder.ToggleDesc's
            // integer value.
            SortOrderPopup.SelectedIndex = (Toggle
                ? (Ascending ? SortOrder.ToggleAsc : SortOrder.ToggleDesc)
                : (Ascending ? SortOrder.Ascending : SortOrder.Descending)).ToInt();
            SortMode.Selected = SortOrderingMode;
        }

        private void OnSortTypeSelection(object sender, SelectionChangedEventArgs e)
        {
            // Reads the popup's text rather than its index and converts it back to a SortType.
            Type = AddSortToRepeaterInfo.StringToSortType(SortTypePopup.Text);
        }

        private void OnColumnIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            using (SuspendModelUpdates(null))
            {
                // SelectedIndex is applied to a fresh copy of ColumnList, so it relies on the list
                // keeping the order it had when the options were filled.
                Pair<Guid, string> column = Model.ColumnList.ToList()[ColumnPopup.SelectedIndex];
                Model.ColumnId = column.First;
                ColumnName = column.Second;
            }
        }

        private void OnSortOrder(object sender, SelectionChangedEventArgs e)
        {
            using (SuspendModelUpdates(null))
            {
                int index = SortOrderPopup.SelectedIndex;
                // Index values come from ToInt, so each toggle entry sets Toggle and gives
                // Ascending. For example, the ToggleAsc index gives Toggle true and Ascending
                // true, and the Descending index gives Toggle false and Ascending false.
                if (index == SortOrder.ToggleAsc.ToInt() || index == SortOrder.ToggleDesc.ToInt())
                {
                    Ascending = index == SortOrder.ToggleAsc.ToInt();
                    Toggle = true;
                }
                else
                {
                    Ascending = index == SortOrder.Ascending.ToInt();
                    Toggle = false;
                }
            }
        }

        /// <summary>
        /// Getters return defaults when Model is null; setters require a model.
        /// </summary>
        private string ColumnName
        {
            get { return Model == null ? "" : Model.ColumnName; }
            set { Model.ColumnName = value; }
        }

        private SortType Type
        {
            get { return Model == null ? SortType.Int : Model.Type; }
            set { Model.Type = value; }
        }

        private bool Ascending
        {
            get { return Model != null ? Model.Ascending : false; }
            set { Model.Ascending = value; }
        }

        private bool Toggle
        {
            get { return Model != null ? Model.Toggle : false; }
            set { Model.Toggle = value; }
        }

        private bool SortOrderingMode
        {
            get { return Model != null ? Model.SortOrderingMode : false; }
            set { Model.SortOrderingMode = value; }
        }

        private void SortModeSelectionChanged(object sender, EventArgs e)
        {
            SortOrderingMode = SortMode.Selected;
        }
    }

    public static class SortOrderExtensions
    {
        /// <summary>
        /// Used as the popup index, so it matches an entry only when the enum value equals that
        /// entry's position in EnumerateSortOrders.
        /// </summary>
        public static int ToInt(this SortOrder a)
        {
            return (int)a;
        }

        public static string ToText(this SortOrder a)
        {
            switch (a)
            {
                case SortOrder.Ascending: return StringConstants.Ascending;
                case SortOrder.Descending: return StringConstants.Descending;
                case SortOrder.ToggleAsc: return StringConstants.ToggleAscending;
                case SortOrder.ToggleDesc: return StringConstants.ToggleDescending;
            }
            // Values outside the four listed cases map to an empty string.
            return "";
        }

        /// <summary>
        /// The yield order sets the popup positions; without toggles only the first two entries are
        /// produced.
        /// </summary>
        public static IEnumerable<SortOrder> EnumerateSortOrders(bool withToggle)
        {
            yield return SortOrder.Ascending;
            yield return SortOrder.Descending;
            if (withToggle)
            {
                yield return SortOrder.ToggleAsc;
                yield return SortOrder.ToggleDesc;
            }
        }

        public static IEnumerable<string> ToText(bool withToggle)
        {
            return EnumerateSortOrders(withToggle).Select(sortOrder => sortOrder.ToText());
        }
    }
}
