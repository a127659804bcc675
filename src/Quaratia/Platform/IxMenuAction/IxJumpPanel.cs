/*
 * A drop-down popup that lets the user pick one global variable and shows the choice as the anchor
 * button's text. Clicking an acceptable list item hides the popup. When the popup is hidden,
 * OnPopupVisibleChanged commits the list's selection through SelectedItem, which updates the text,
 * keeps the list in step and raises SelectedItemChanged. Select changes the choice without raising
 * that event.
 */
using System;
using Quaratia.Platform.WindowlessControls;
using Quaratia.RP.UI.Properties.Pages;

namespace Quaratia.Platform.IxMenuAction
{
    public partial class IxJumpPanel : MenusetView
    {
        private GlobalVariable selectedItem;
        /// <summary>
        /// Holds the subscribers of SelectedItemChanged, which has custom add and remove accessors.
        /// </summary>
        private readonly HandlerCollection selectedItemChangedHandlers;

        public GlobalVariable SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Assigning the value already held does nothing, so handlers run only on a real
                // change.
                if (selectedItem != value)
                {
                    selectedItem = value;
                    UpdateText(selectedItem);
                    VariableList.SelectItem(VariableList.FindItem(selectedItem));
                    selectedItemChangedHandlers.Raise(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler SelectedItemChanged
        {
            add
            {
                selectedItemChangedHandlers.Add(value, true);
            }
            remove
            {
                selectedItemChangedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// A null argument is ignored. The field is set only if the list found and selected a
        /// matching item, but the anchor text is updated either way. No change handlers are raised.
        /// </summary>
        public void Select(GlobalVariable variable)
        {
            if (variable == null)
            {
                return;
            }
            VariableList.SelectItem(VariableList.FindItem(variable));
            if (VariableList.SelectedItem != null)
            {
                selectedItem = variable;
            }
            UpdateText(variable);
        }

        private void UpdateText(GlobalVariable variable)
        {
            DropDownButton anchor = Anchor;
            string text;
            // A null or dummy variable shows the site map name instead of a variable name.
            if (variable != null && !variable.IsDummy())
            {
                text = variable.GetName();
            }
            else
            {
                text = GetSiteMapName();
            }
            anchor.Text = text;
        }

        protected void OnPopupVisibleChanged(object sender, EventArgs e)
        {
            // Only the hiding of the popup commits a choice; showing it changes nothing.
            if (Popup.Visible)
            {
                return;
            }
            if (!CanAccept())
            {
                return;
            }
            VariableListItem item = VariableList.SelectedItem as VariableListItem;
            SelectedItem = item != null ? item.GetVariable() : null;
        }

        /// <summary>
        /// Accepts a selected list item that either matches the current SelectedItem or is not
        /// disabled, so the current choice stays acceptable even when its item is disabled.
        /// </summary>
        protected bool CanAccept()
        {
            VariableListItem item = VariableList.SelectedItem as VariableListItem;
            if (item == null)
            {
                return false;
            }
            if (item.GetVariable().Matches(SelectedItem))
            {
                return true;
            }
            return !item.IsDisabled();
        }

        protected void OnItemClick(object sender, ItemClickEventArgs eventArgs)
        {
            if (CanAccept())
            {
                Popup.Hide();
            }
        }

        private static TextButton CreateButton(object text)
        {
            return new TextButton((string)text, ControlSize.Regular, false, true, ControlContext.Panel)
            {
                CustomDrawType = CustomDrawType.WidgetDropDown,
                HideSelection = true
            };
        }

        protected override void MenusetViewInit()
        {
            // Creates the list that VariableList then returns and routes its item clicks to
            // OnItemClick.
            SetContent(new VariableListView(false));
            VariableList.ItemClick += OnItemClick;
        }
    }
}
