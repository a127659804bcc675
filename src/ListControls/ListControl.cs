using System;
using System.Collections.Generic;

namespace ListControls {
    using Quaratia.Platform.Component.Commands;

    ///
    /// The list control
    ///
    public class ListControl: MelsaVan.Commands.Command
	{
		///
		/// Specifies whether the items are sorted
		///
		private readonly bool sorted;

		///
		/// The unsorted items
		///
		private string[] items;

		///
		/// The sorted items
		///
		private string[] sortedItems;

		///
		/// The list style
		///
		private ListStyle style;

		///
		/// Specifies whether the control can select multiple entries
		///
		private bool multiSelect;

		///
		/// The change event handlers
		///
		private readonly rVz.qVm changeHandlers;

		///
		/// Initializes a new instance of the ListControl class
		///
		public ListControl(): base(CommandType.List)
        {
            VxDz.txDm.oWct5B();
            changeHandlers = new rVz.qVm();
        }

		///
		/// Initializes a new instance of the ListControl class
		///
		/// The list style
		/// The items
		/// The default selected index
		/// true to keep the items sorted, false otherwise
		/// The command type
		public ListControl(ListStyle style, string[] items, int selectedIndex, bool sorted=true,
		CommandType commandType=CommandType.List): base(commandType)
        {
            VxDz.txDm.oWct5B();
            changeHandlers = new rVz.qVm();
            this.sorted = sorted;
            // Copies the array, builds the sorted copy and raises Changed. A null items array
            // throws here because the setter calls Clone on it.
            Items = items;
            Style = style;
        }

		///
		/// Gets or sets the style
		///
		public ListStyle Style {
            get {
                return style;
            }

            set {
                style = value;
            }
        }

		///
		/// Gets or sets whether the control can select multiple entries
		///
        public bool MultiSelect {
            get {
                return multiSelect;
            }

            set {
                multiSelect = value;
            }
        }

		///
		/// Gets or sets the selected index
		///
        public virtual int SelectedIndex {
            get {
                return Wgh.zgc.GT4Z<object>(items, Value);
            }

            set {
                string selected;
                // -1 clears the selection by setting Value to null. Any other index outside the
                // array throws IndexOutOfRangeException.
                if (value == -1) {
                    selected = null;
                } else {
                    // Indexes the unsorted items, so the index follows the order of Items, not
                    // SortedItems.
                    selected = items[value];
                }

                Value = selected;
            }
        }

		///
		/// Gets the sorted items
		///
        public IEnumerable<string> SortedItems {
            get {
                // Returns a copy so callers cannot reorder or change the stored sorted array.
                return (string[])sortedItems.Clone();
            }
        }

		///
		/// Gets or sets the items
		///
		/// The items
		public string[] Items {
            get {
                return (string[])items.Clone();
            }

            set {
                // Copies the array so later changes to the caller's array do not reach the
                // control.
                items = (string[])value.Clone();
                // A separate copy is needed so sorting leaves items in the caller's order.
                sortedItems = (string[])items.Clone();
                if (sorted) {
                    // Uses the default string comparer, which compares by the current culture.
                    System.Array.Sort<string>(sortedItems);
                }

                // Raised only after both arrays are replaced, so handlers see a consistent pair.
                OnChanged(System.EventArgs.Empty);
            }
        }

		///
		/// Adds or removes the specified change event handler
		///
        public event System.EventHandler Changed {
            add {
                changeHandlers.Add(value, true);
            }

            remove {
                changeHandlers.Remove(value);
            }
        }

		///
		/// Raises the change events
		///
		/// The arguments
		protected void OnChanged(
		System.EventArgs e) {
            changeHandlers.Raise(this, e);
        }
    }
}
