/*
 * Toolbar panel that drives an item list editor: the add and add-group buttons call the list
 * directly, while edit and remove act on the list's current selection. The panel follows the
 * list's enabled state, and edit and remove are enabled only when the panel is enabled and the
 * selected item exists and is editable.
 */
using System;

namespace Quaratia
{
    public class ListEditorPanel : PanelControl
    {
        private readonly ItemListEditor list;
        private readonly ToolbarButton addButton;
        private readonly ToolbarButton addGroupButton;
        private readonly ToolbarButton editButton;
        private readonly ToolbarButton removeButton;

        private void ListEnabledChanged(object sender, EventArgs args)
        {
            SetEnabled(this.list.IsEnabled());
        }

        private void SelectionChanged(object sender, EventArgs args)
        {
            ListItem selected = this.list.GetSelectedItem();
            // A null selection or an item that is not editable disables both buttons together.
            bool canModify = IsEnabled() && selected != null && selected.IsEditable();
            this.editButton.SetEnabled(canModify);
            this.removeButton.SetEnabled(canModify);
        }

        private void AddButtonClick(object sender, ButtonClickEventArgs args)
        {
            this.list.AddItem();
        }

        private void AddGroupButtonClick(object sender, ButtonClickEventArgs args)
        {
            this.list.AddGroup();
        }

        private void EditButtonClick(object sender, ButtonClickEventArgs args)
        {
            ListItem selected = this.list.GetSelectedItem();
            // A null selection makes the click do nothing.
            if (selected != null)
            {
                this.list.EditItem(selected);
            }
        }

        private void RemoveButtonClick(object sender, ButtonClickEventArgs args)
        {
            ListItem selected = this.list.GetSelectedItem();
            // With no selection there is nothing to remove, so the click is ignored.
            if (selected != null)
            {
                this.list.RemoveItem(selected);
            }
        }
    }
}
