/*
 * Edits one repeater sort setting through three combo boxes and a checkbox, reading and writing
 * the inherited SortSetting. The constructor builds the layout and binds the fixed sort-type and
 * sort-order lists. DoInitControlToData then loads the column list and pushes the stored setting
 * into the controls. Each control's change handler writes its value straight back into
 * SortSetting, and the column and order handlers do their writes inside an IgnoreUIEvents scope.
 */
using Quaratia.Client.Dialogs.Aml.Interactions.RepeatersAndDataSets;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Controls;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Locale;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Utils;

namespace Quaratia.Tools
{
    /// <summary>
    /// Specialises the base case view for RepeaterSortSetting; the SortSetting member used
    /// throughout comes from that base.
    /// </summary>
    public class InteractionDetailsSortRepeaterView : InteractionDetailsBaseCaseView<RepeaterSortSetting>
    {
        /// <summary>
        /// Cached copy of the sort-type strings, kept so that a SortType can be turned back into a
        /// combo index with IndexOf.
        /// </summary>
        private readonly List<string> sortTypeStringList;
        private ComboBoxControl SortCombo;
        private ComboBoxControl SortTypeCombo;
        private ComboBoxControl SortOrderCombo;
        private CheckBoxControl OptionCheck;

        public InteractionDetailsSortRepeaterView()
        {
            // Layout must run first because the combos bound below are created there.
            InitializeLayout();
            SortTypeCombo.BindTo(AddSortToRepeaterInfo.GetSortTypeStringList());
            sortTypeStringList = AddSortToRepeaterInfo.GetSortTypeStringList().ToList();
            SortOrderCombo.BindTo(SortOrderExtensions.ToText(true));
        }

        private void InitializeLayout()
        {
            // Vertical stack holding the column picker, the type/order grid and the option
            // checkbox, in that order.
            Content = new VerticalStackPanel(true, 14d, true, null);
            SortCombo = new ComboBoxControl
            {
                IsEditable = false,
                FitWidth = true,
                IsSearchable = false,
                Stretch = true
            };
            SortCombo.ValueChanged += SortChanged;
            Content.Add(LabeledControl.Create(Messages.SortColumnLabel, SortCombo, true), true);
            // One auto-height row split into two equally weighted columns, so the type and order
            // pickers sit side by side.
            GridPanel grid = new GridPanel(
                new[] { GridSizing.GridSize.Auto },
                new[] { GridSizing.GridSize.Proportional(1d, 40d, 200d), GridSizing.GridSize.Proportional(1d, 40d, 200d) })
            {
                ColumnSpacing = 18d
            };
            SortTypeCombo = new ComboBoxControl
            {
                IsEditable = false,
                FitWidth = true,
                IsSearchable = false,
                Stretch = true
            };
            SortTypeCombo.ValueChanged += SortTypeChanged;
            SortOrderCombo = new ComboBoxControl
            {
                IsEditable = false,
                FitWidth = true,
                IsSearchable = false,
                Stretch = true
            };
            SortOrderCombo.ValueChanged += SortOrderChanged;
            grid.AddRow(new IUIElement[]
            {
                LabeledControl.Create(Messages.SortTypeLabel, SortTypeCombo, true),
                LabeledControl.Create(Messages.SortOrderLabel, SortOrderCombo, true)
            });
            Content.Add(grid, true);
            OptionCheck = new CheckBoxControl(Messages.SortOptionLabel, ControlSize.Regular, true, false, false, true);
            OptionCheck.CheckedChanged += OptionChanged;
            Content.Add(OptionCheck, true);
        }

        /// <summary>
        /// The getters of this and the following wrapper properties fall back to a default when
        /// SortSetting is null, but their setters dereference it. They may only be assigned once a
        /// setting is present.
        /// </summary>
        private string SortColName
        {
            get
            {
                if (SortSetting != null)
                {
                    return SortSetting.ColumnName;
                }
                return "";
            }
            set
            {
                SortSetting.ColumnName = value;
            }
        }

        /// <summary>
        /// Without a setting, the type reads as SortType.Int.
        /// </summary>
        private SortType Type
        {
            get
            {
                RepeaterSortSetting setting = SortSetting;
                if (setting != null)
                {
                    return setting.Type;
                }
                return SortType.Int;
            }
            set
            {
                SortSetting.Type = value;
            }
        }

        private bool Ascending
        {
            get
            {
                if (SortSetting != null)
                {
                    return SortSetting.Ascending;
                }
                return false;
            }
            set
            {
                SortSetting.Ascending = value;
            }
        }

        private bool Toggle
        {
            get
            {
                if (SortSetting != null)
                {
                    return SortSetting.Toggle;
                }
                return false;
            }
            set
            {
                SortSetting.Toggle = value;
            }
        }

        private bool OptionChecked
        {
            get
            {
                if (SortSetting != null)
                {
                    return SortSetting.OptionChecked;
                }
                return false;
            }
            set
            {
                SortSetting.OptionChecked = value;
            }
        }

        /// <summary>
        /// Maps the displayed text back to a SortType, so it relies on the combo text matching an
        /// entry of the sort-type string list.
        /// </summary>
        private void SortTypeChanged(object sender, ValueChangedEventArgs e)
        {
            this.Type = AddSortToRepeaterInfo.StringToSortType(SortTypeCombo.Text);
        }

        private void SortChanged(object s, ValueChangedEventArgs e)
        {
            using (IgnoreUIEvents())
            {
                // The combo items are bound from Columns in the same order, so the selected index
                // addresses the same column pair. A SelectedIndex outside the list throws.
                Pair<Guid, string> info = SortSetting.Columns.ToList()[SortCombo.SelectedIndex];
                SortSetting.ColumnId = info.First;
                SortColName = info.Second;
            }
        }

        private void SortOrderChanged(object s, ValueChangedEventArgs e)
        {
            using (IgnoreUIEvents())
            {
                int selectedIndex = SortOrderCombo.SelectedIndex;
                // Four orders share two flags: Toggle marks the toggling variants and Ascending
                // gives the direction. For example, ToggleDesc gives Ascending false and Toggle
                // true, while plain Ascending gives Ascending true and Toggle false.
                if (selectedIndex == SortOrder.ToggleAsc.ToInt() || selectedIndex == SortOrder.ToggleDesc.ToInt())
                {
                    this.Ascending = selectedIndex == SortOrder.ToggleAsc.ToInt();
                    this.Toggle = true;
                }
                else
                {
                    this.Ascending = selectedIndex == SortOrder.Ascending.ToInt();
                    this.Toggle = false;
                }
            }
        }

        /// <summary>
        /// Copies the checkbox state into the setting on every change.
        /// </summary>
        private void OptionChanged(object sender, EventArgs e)
        {
            this.OptionChecked = OptionCheck.Selected;
        }

        /// <summary>
        /// Returns early when there is no setting, leaving the controls as the constructor bound
        /// them.
        /// </summary>
        protected override void DoInitControlToData()
        {
            if (SortSetting == null)
            {
                return;
            }
            List<Pair<Guid, string>> cols = SortSetting.Columns.ToList();
            List<string> items = cols.Select(info => info.Second).ToList();
            SortCombo.BindTo(items);
            Guid columnId = SortSetting.ColumnId;
            bool flag = false;
            // A stored id is looked up first. The name held afterwards then drives a second search
            // by name, which also runs when the id search found nothing.
            if (columnId != Guid.Empty)
            {
                int num = 0;
                foreach (Pair<Guid, string> item in cols)
                {
                    if (item.First == columnId)
                    {
                        SortCombo.SelectedIndex = num;
                        SortColName = item.Second;
                        flag = true;
                        break;
                    }
                    num++;
                }
                // With duplicate column names, this picks the earliest column bearing the name and
                // overwrites ColumnId with its id. The id can therefore change even after a
                // successful id match.
                for (int num2 = 0; num2 < cols.Count; num2++)
                {
                    Pair<Guid, string> repeaterColumnInfo = cols[num2];
                    if (repeaterColumnInfo.Second == SortColName)
                    {
                        SortCombo.SelectedIndex = num2;
                        SortSetting.ColumnId = repeaterColumnInfo.First;
                        flag = true;
                        break;
                    }
                }
            }
            // Reached when the id is empty or neither search matched, and falls back to the first
            // column. Columns must hold at least one entry here, otherwise cols[0] throws.
            if (!flag)
            {
                SortCombo.SelectedIndex = 0;
                Pair<Guid, string> first = cols[0];
                SortSetting.ColumnId = first.First;
                SortColName = first.Second;
            }
            // IndexOf yields -1 when the type's string is not in the cached list.
            SortTypeCombo.SelectedIndex = sortTypeStringList.IndexOf(AddSortToRepeaterInfo.SortTypeToString(Type));
            int value;
            // Reverses the mapping in SortOrderChanged: Toggle true with Ascending false selects
            // ToggleDesc, and Toggle false with Ascending true selects Ascending.
            if (Toggle)
            {
                if (Ascending)
                {
                    value = SortOrder.ToggleAsc.ToInt();
                }
                else
                {
                    value = SortOrder.ToggleDesc.ToInt();
                }
            }
            else if (Ascending)
            {
                value = SortOrder.Ascending.ToInt();
            }
            else
            {
                value = SortOrder.Descending.ToInt();
            }
            SortOrderCombo.SelectedIndex = value;
            // Loads the option flag last, which reads false when the setting does not have it set.
            OptionCheck.Selected = OptionChecked;
        }
    }
}
