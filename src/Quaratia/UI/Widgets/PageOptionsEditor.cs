/*
 * Keeps a page-options form and the matching PluginProperties values in step, in both directions.
 * Each change handler writes one control's value into PluginProperties and then recomputes which
 * dependent controls are enabled. The Configuration setter goes the other way: it loads every
 * stored value back into the controls and sets the initial enabled state. In the item tree,
 * checking an item also checks its nearest ancestor that is not a folder, and unchecking an item
 * clears its descendants. After every check change, the full set of checked items is saved again.
 */
using System;
using Quaratia.Platform;

namespace Quaratia.UI.Widgets
{
    public class PageOptionsEditor : Base
    {
        private CheckBox _MainOption;
        private CheckBox _MainTextOption;
        private TextField _MainText;
        private CheckBox _SecondOption;
        private CheckBox _SecondTextOption;
        private TextField _SecondText;
        private CheckBox _SecondExtraOption;
        private CheckBox _ThirdOption;
        private CheckBox _FourthOption;
        private CheckBox _FifthOption;
        private CheckBox _FifthSubOptionA;
        private CheckBox _FifthSubOptionB;
        /// <summary>
        /// The item panel and the "all items" box are usable only while the main option is
        /// selected, and the tree is usable only when, in addition, "all items" is not selected.
        /// </summary>
        private HVStack _ItemPanel;
        private CheckTree _ItemTree;
        private CheckBox _AllItems;

        /// <summary>
        /// Turning the main option on or off cascades through its dependent controls: the main text
        /// checkbox, the item panel, the all-items box and the tree.
        /// </summary>
        void MainOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.MainOption = _MainOption.Selected;
            _MainTextOption.Enabled = _MainOption.Enabled && _MainOption.Selected;
            _ItemPanel.Enabled = _MainOption.Selected;
            _AllItems.Enabled = _MainOption.Selected;
            _ItemTree.Enabled = _MainOption.Selected && !_AllItems.Selected;
            _SecondText.Enabled = _SecondTextOption.Enabled && _SecondTextOption.Selected;
            // This line must follow the update of _MainTextOption.Enabled above, because it reads
            // that new value: switching the main option off disables the checkbox and then the
            // text field.
            _MainText.Enabled = _MainTextOption.Enabled && _MainTextOption.Selected;
        }

        /// <summary>
        /// Enables the text field directly from the checkbox. The checkbox itself can only be
        /// clicked while the main option permits it.
        /// </summary>
        void MainTextOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.MainTextOption = _MainTextOption.Selected;
            _MainText.Enabled = _MainTextOption.Selected;
        }

        void MainText_Changed(object sender, EventArgs e)
        {
            PluginProperties.MainText = _MainText.Text;
        }

        /// <summary>
        /// The second text field needs both the second option and its text checkbox to be selected,
        /// so either one being off disables it.
        /// </summary>
        void SecondOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.SecondOption = _SecondOption.Selected;
            _SecondTextOption.Enabled = _SecondOption.Selected;
            _SecondText.Enabled = _SecondOption.Selected && _SecondTextOption.Selected;
            _SecondExtraOption.Enabled = _SecondOption.Selected;
        }

        void SecondTextOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.SecondTextOption = _SecondTextOption.Selected;
            _SecondText.Enabled = _SecondTextOption.Selected;
        }

        void SecondText_Changed(object sender, EventArgs e)
        {
            PluginProperties.SecondText = _SecondText.Text;
        }

        void SecondExtraOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.SecondExtraOption = _SecondExtraOption.Selected;
        }

        void ThirdOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.ThirdOption = _ThirdOption.Selected;
        }

        void FourthOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.FourthOption = _FourthOption.Selected;
        }

        /// <summary>
        /// While all items are chosen, the tree is locked. The stored SelectedItems list is not
        /// cleared, so the earlier picks come back when the box is unchecked.
        /// </summary>
        void AllItems_Changed(object sender, EventArgs e)
        {
            PluginProperties.AllItems = _AllItems.Selected;
            _ItemTree.Enabled = !_AllItems.Selected;
        }

        void FifthOption_Changed(object sender, EventArgs e)
        {
            PluginProperties.FifthOption = _FifthOption.Selected;
            _FifthSubOptionA.Enabled = _FifthOption.Selected;
            _FifthSubOptionB.Enabled = _FifthOption.Selected;
        }

        void FifthSubOptionA_Changed(object sender, EventArgs e)
        {
            PluginProperties.FifthSubOptionA = _FifthSubOptionA.Selected;
        }

        void FifthSubOptionB_Changed(object sender, EventArgs e)
        {
            PluginProperties.FifthSubOptionB = _FifthSubOptionB.Selected;
        }

        /// <summary>
        /// Propagates a check change through the tree and then saves the result. A null item skips
        /// the propagation, but the checked items are still stored.
        /// </summary>
        void ItemTree_ItemChecked(object sender, TreeItemEventArgs e)
        {
            TreeItem item = e.Item;
            if (item != null)
            {
                if (item.Checked)
                    CheckParent(item);
                else
                    _ItemTree.UncheckDescendants(item);
            }
            StoreSelectedItems();
        }

        /// <summary>
        /// Skips over folder ancestors by recursing from each folder, then checks the first
        /// non-folder ancestor. Example: for item → folder → group, the group is checked. It stops
        /// there, so nothing above the group changes, and an ancestor that is already checked is
        /// left as is.
        /// </summary>
        void CheckParent(TreeItem item)
        {
            TreeItem parent = item.Parent;
            if (parent is TreeFolder)
            {
                CheckParent(parent);
                return;
            }
            if (parent != null && !parent.Checked)
                parent.Checked = true;
        }

        /// <summary>
        /// Replaces the stored selection with whatever the tree reports as checked right now,
        /// rather than adding or removing single items.
        /// </summary>
        void StoreSelectedItems()
        {
            PluginProperties.SelectedItems = _ItemTree.GetCheckedItems();
        }

        /// <summary>
        /// Applies the base configuration first and only then reads PluginProperties into the
        /// controls.
        /// </summary>
        public override global::XmlData.WidgetConfiguration Configuration
        {
            set
            {
                base.Configuration = value;

                bool mainOption = PluginProperties.MainOption;
                _MainTextOption.Enabled = mainOption;
                _MainOption.Selected = mainOption;
                _ItemPanel.Enabled = _MainOption.Selected;
                _AllItems.Enabled = _MainOption.Selected;
                _ItemTree.Enabled = _MainOption.Selected;
                _MainTextOption.Selected = PluginProperties.MainTextOption;
                _MainText.Text = PluginProperties.MainText;
                _MainText.Enabled = _MainTextOption.Selected && _MainTextOption.Enabled;

                bool secondOption = PluginProperties.SecondOption;
                _SecondTextOption.Enabled = secondOption;
                _SecondOption.Selected = secondOption;
                _SecondTextOption.Selected = PluginProperties.SecondTextOption;
                _SecondText.Text = PluginProperties.SecondText;
                _SecondText.Enabled = _SecondTextOption.Selected && _SecondTextOption.Enabled;
                _SecondExtraOption.Selected = PluginProperties.SecondExtraOption;

                _ThirdOption.Selected = PluginProperties.ThirdOption;
                _FourthOption.Selected = PluginProperties.FourthOption;

                // The source and the roots both come from the current editor document. The stored
                // checked items are applied only after the roots exist.
                _ItemTree.SetSource((ITreeSource)EditorContext.GetDocument());
                _ItemTree.SetRoots(((ITreeSource)EditorContext.GetDocument()).GetRootItems());
                _ItemTree.SetCheckedItems(PluginProperties.SelectedItems);
                _ItemTree.Enabled = Enabled && !PluginProperties.AllItems;
                _AllItems.Selected = PluginProperties.AllItems;

                _FifthOption.Selected = PluginProperties.FifthOption;
                // The two sub-options are enabled only while the fifth option is selected, but
                // their stored values are loaded either way.
                _FifthSubOptionA.Enabled = _FifthOption.Selected;
                _FifthSubOptionB.Enabled = _FifthOption.Selected;
                _FifthSubOptionA.Selected = PluginProperties.FifthSubOptionA;
                _FifthSubOptionB.Selected = PluginProperties.FifthSubOptionB;
            }
        }
    }
}
