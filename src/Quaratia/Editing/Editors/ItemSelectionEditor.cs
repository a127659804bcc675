/*
 * Lets the user choose between a default and an explicit item for an IItemSelectionTarget. A check
 * box sits above a vertical radio list. Toggling the check box writes through UseDefault to the
 * target, which clears its SelectedItem or sets it to the first item, and it also disables the
 * list. Picking a radio entry writes the matching element of items to the target. Assigning Target
 * enables the panel and copies the target's state back into both controls, so a target must be set
 * before either control is changed.
 */
namespace Quaratia.Editing.Editors {
    using Quaratia.Editing;
    using Quaratia.Editing.Layout;
    using Quaratia.Interaction;
    using Quaratia.Localization;
    using Quaratia.Platform;
    using System;
    using System.Collections.Generic;
    using StackLayout = global::Quaratia.Platform.StackPanel;
    using LayoutElement = global::Qw3.kwG;

    public class ItemSelectionEditor : InspectorPanel {
        private CheckBox UseDefaultCheckBox;
        private RowGridLayout SelectionLayout;
        private RadioButtonList ItemSelect;
        /// <summary>
        /// Backs the radio entries: a radio index is used directly as a position in this list, so
        /// both must stay in the same order.
        /// </summary>
        private readonly List<SelectableItem> items;
        private IItemSelectionTarget target;

        private void BuildLayout() {
            StackLayout layout = new StackLayout(true, 0.0, true, (IEnumerable<LayoutElement>)null);
            layout.Margin = new Thickness(10.0, 0.0, 10.0, 0.0);
            layout.Spacing = 10.0;

            CheckBox useDefault = new CheckBox("", ControlSize.Regular, true, false, false, true);
            useDefault.Text = StringResources.Inspector.General.UseDefault;
            this.UseDefaultCheckBox = useDefault;

            RowGridLayout selectionLayout = new RowGridLayout();
            selectionLayout.RowDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto };
            // One fixed 200-pixel column with two auto-height rows, for the label and the radio
            // list added below.
            selectionLayout.ColumnDefinitions = new GridSizing.GridSize[] { GridSizing.GridSize.Pixel(200.0, double.MinValue) };
            selectionLayout.Spacing = 10.0;
            this.SelectionLayout = selectionLayout;

            LabelTextBlock itemLabel = new LabelTextBlock("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true) {
                Text = StringResources.Inspector.General.SelectItem
            };

            RadioButtonList itemSelect = new RadioButtonList();
            itemSelect.MinWidth = 200.0;
            itemSelect.Horizontal = false;
            itemSelect.Stretch = true;
            this.ItemSelect = itemSelect;
            this.ItemSelect.SelectionChanged += new EventHandler<IndexChangedEventArgs>(this.ItemSelect_SelectionChanged);

            // While no target is set, UseDefault reports false, so the list starts enabled.
            this.UseDefaultCheckBox.Selected = this.UseDefault;
            this.SelectionLayout.IsEnabled = !this.UseDefaultCheckBox.Selected;
            this.UseDefaultCheckBox.CheckedChanged += new EventHandler(this.UseDefaultCheckBox_CheckedChanged);

            this.SelectionLayout.AddChildren(new LayoutElement[] { itemLabel, this.ItemSelect });
            layout.AddChildren(new LayoutElement[] { this.UseDefaultCheckBox, this.SelectionLayout });
            this.Content = layout;
        }

        private void UseDefaultCheckBox_CheckedChanged(object sender, EventArgs e) {
            this.UseDefault = this.UseDefaultCheckBox.Selected;
            this.SelectionLayout.IsEnabled = !this.UseDefaultCheckBox.Selected;
        }

        public IItemSelectionTarget Target {
            get {
                return this.target;
            }
            set {
                this.target = value;
                if (this.Target != null) {
                    this.IsEnabled = true;
                    this.UseDefaultCheckBox.Selected = this.UseDefault;
                    // IndexOf returns -1 when the target's item is not in items (for example null
                    // while the default is used), and the list then falls back to index 0.
                    int index = this.items.IndexOf(this.Target.SelectedItem);
                    this.ItemSelect.SelectedIndex = index != -1 ? index : 0;
                } else {
                    this.IsEnabled = false;
                }
            }
        }

        private bool UseDefault {
            get {
                if (this.Target != null) {
                    return this.Target.UsesDefault;
                }
                return false;
            }
            set {
                // true stores null on the target to mean the default, and false picks items[0], so
                // items must not be empty here.
                this.Target.SelectedItem = value ? null : this.items[0];
                // This reads back Target.UsesDefault instead of using value, and only moves the
                // radio list to index 0 when the target reports an explicit item.
                if (!this.UseDefault) {
                    this.ItemSelect.SelectedIndex = 0;
                }
            }
        }

        private void ItemSelect_SelectionChanged(object sender, IndexChangedEventArgs e) {
            // sender is the ItemSelect control wired in BuildLayout, so its SelectedIndex is the
            // new choice.
            RadioButtonList list = sender as RadioButtonList;
            this.Target.SelectedItem = this.items[list.SelectedIndex];
        }
    }
}
