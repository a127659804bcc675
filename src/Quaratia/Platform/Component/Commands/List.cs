/*
 * Holds a list-type command argument's items, keeping a private copy plus a second copy that is
 * sorted when freeform is set, and notifies ItemsUpdated subscribers whenever Items is assigned.
 * The selection is stored as the base Value, and SelectedIndex translates between that value and
 * its position in the unsorted items.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Platform.Component.Commands
{
    public class List : CommandArgument
    {
        private readonly bool freeform;
        private string[] _items;
        private string[] _sortedItems;
        private ListStyle _style;
        private bool _updatingItems;

        private readonly global::pIyO.SimpleWeakEvent _listEventDispatcher = new global::pIyO.SimpleWeakEvent();

        public List()
            : base(CommandType.List)
        {
        }

        public List(ListStyle style, string[] items, int selectedIndex, bool freeform = true,
            CommandType commandType = CommandType.List)
            : base(commandType)
        {
            this.freeform = freeform;
            Style = style;
            Items = items;
        }

        public ListStyle Style
        {
            get => _style;
            set => _style = value;
        }

        public bool UpdatingItems
        {
            get => _updatingItems;
            set => _updatingItems = value;
        }

        public virtual int SelectedIndex
        {
            // Gives -1 when Value is not among the items; with duplicate strings the first match
            // wins.
            get => Array.IndexOf(_items, Value);
            // -1 clears the selection to null; any other index must lie within the items or the
            // array access throws.
            set => Value = value == -1 ? null : _items[value];
        }

        public IEnumerable<string> SortedItems => (string[]) _sortedItems.Clone();

        public string[] Items
        {
            get => (string[]) _items.Clone();
            set
            {
                // Cloning keeps later changes to the caller's array out of the list, and the
                // getters likewise hand out copies.
                _items = (string[]) value.Clone();
                _sortedItems = (string[]) _items.Clone();
                // Example: items {"b","a"} with freeform true give sorted items {"a","b"}; with
                // freeform false the sorted copy keeps the original order.
                if (freeform) Array.Sort(_sortedItems);
                // Raised only after both arrays are replaced, so handlers see the new items.
                UpdateItems(EventArgs.Empty);
            }
        }

        public event EventHandler ItemsUpdated
        {
            add => _listEventDispatcher.Add(value, true);
            remove => _listEventDispatcher.Remove(value);
        }

        protected void UpdateItems(EventArgs e)
        {
            _listEventDispatcher.Raise(this, e);
        }
    }
}
