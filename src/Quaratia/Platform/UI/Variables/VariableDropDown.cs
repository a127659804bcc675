/*
 * Single-choice drop-down over global variables. The selected variable drives the button's text,
 * the list's selected item and a weakly held SelectedVariableChanged event. A click on a valid
 * item hides the popover, and the close handler then copies the list's selection into
 * SelectedVariable.
 */
using System;
using Quaratia.Platform.WindowlessControls;

namespace Quaratia.Platform.UI.Variables
{
    /// <summary>
    ///     Drop-down for picking a single global variable.
    /// </summary>
    public partial class VariableDropDown : VariableDropDownBase
    {
        private GlobalVariable _selectedVariable;
        private readonly global::pIyO.SimpleWeakEvent _selectedVariableChanged;

        public GlobalVariable SelectedVariable
        {
            get { return _selectedVariable; }
            set
            {
                // Setting the same variable again does nothing, so the event fires only on a real
                // change. Model must already exist, since its selection is updated here.
                if (_selectedVariable == value)
                    return;

                _selectedVariable = value;
                UpdateButtonText(_selectedVariable);
                Model.SelectedItem = Model.FindItem(_selectedVariable);
                _selectedVariableChanged.Raise(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedVariableChanged
        {
            add { _selectedVariableChanged.Add(value, true); }
            remove { _selectedVariableChanged.Remove(value); }
        }

        /// <summary>
        /// Sets the starting selection without raising SelectedVariableChanged. The field is taken
        /// only if the list has an item for the variable, while the button text is updated either
        /// way.
        /// </summary>
        public void InitializeSelectedVariable(GlobalVariable variable)
        {
            if (variable == null)
                return;

            Model.SelectedItem = Model.FindItem(variable);
            if (Model.SelectedItem != null)
            {
                _selectedVariable = variable;
            }

            UpdateButtonText(variable);
        }

        private void UpdateButtonText(GlobalVariable variable)
        {
            // A null or deleted variable shows the button's original text instead of a name.
            Button.Text = variable != null && !variable.IsDeleted ? variable.Name : DefaultText;
        }

        protected void OnPopoverClosed(object sender, EventArgs e)
        {
            if (Popover.Visible)
                return;

            if (!IsSelectionValid())
                return;

            var item = Model.SelectedItem as VariableListItem;
            SelectedVariable = item != null ? item.Variable : null;
        }

        protected bool IsSelectionValid()
        {
            var item = Model.SelectedItem as VariableListItem;
            if (item == null)
                return false;

            // A placeholder item is accepted only when it is the variable already selected. Any
            // other non-placeholder item is valid, and an empty selection is not.
            if (item.Variable.IsSameAs(SelectedVariable))
                return true;

            return !item.IsPlaceholder;
        }

        protected void OnItemClick(object sender, ListItemClickEventArgs e)
        {
            if (IsSelectionValid())
            {
                Popover.Hide();
            }
        }

        private static MsLabel CreateButton(object text)
        {
            var button = new MsLabel((string)text, ControlSize.Regular, false, true, ControlContext.Panel);
            button.CustomDrawType = CustomDrawType.WidgetDropDown;
            button.ShowArrow = true;
            return button;
        }

        protected override void CreateList()
        {
            Model = new VariableListBox(false);
            Model.ItemClick += OnItemClick;
        }
    }
}
