/*
 * Holds the choices of a list command argument and which one is current, with Value storing the
 * chosen string rather than an index. Setting Items stores a private copy, derives a second copy
 * that is sorted only when the context is editable, and then raises the value-changed event.
 * Getters hand out copies, so callers cannot alter the stored arrays. SelectedIndex converts
 * between a position in the unsorted items and Value.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Platform.Component.Commands
{
    public class ComboBoxContext : CommandArgument
    {
        private readonly bool _editable;
        private string[] _items;
        private string[] _sortedItems;
        private ListStyle _style;
        private bool _suggest;
        private readonly global::pIyO.SimpleWeakEvent _events = new global::pIyO.SimpleWeakEvent();

        public ComboBoxContext() : base(CommandType.List)
        {
        }

        public ComboBoxContext(
            ListStyle style,
            string[] items,
            int selectedIndex,
            bool editable = true,
            CommandType type = CommandType.List)
            : base(type)
        {
            // _editable has to be assigned before Items is set, because the Items setter reads it
            // to decide whether the sorted copy gets sorted.
            _editable = editable;
            Style = style;
            Items = items;
        }

        public ListStyle Style
        {
            get => _style;
            set
            {
                _style = value;
            }
        }

        public bool IsSuggest()
        {
            return _suggest;
        }

        public void SetSuggest(bool suggest)
        {
            _suggest = suggest;
        }

        public virtual int SelectedIndex
        {
            // Returns -1 when Value matches no item, for example when Value is null.
            get => Array.IndexOf(_items, Value);

            // Passing -1 clears Value to null; any other index must lie within the unsorted items.
            set => Value = (value == -1) ? null : _items[value];
        }

        public IEnumerable<string> GetSortedItems()
        {
            return (string[]) _sortedItems.Clone();
        }

        public string[] Items
        {
            get => (string[]) _items.Clone();

            set
            {
                _items = (string[]) value.Clone();
                _sortedItems = (string[]) _items.Clone();

                if (_editable)
                {
                    Array.Sort(_sortedItems);
                }

                OnValueChanged(EventArgs.Empty);
            }
        }

        public void AddValueChanged(EventHandler value)
        {
            _events.Add(value, true);
        }

        public void RemoveValueChanged(EventHandler value)
        {
            _events.Remove(value);
        }

        protected void OnValueChanged(EventArgs e)
        {
            _events.Raise(this, e);
        }
    }
}
