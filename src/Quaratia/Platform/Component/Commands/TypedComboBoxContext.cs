/*
 * Extends the list context so that each display string has a typed object at the same index, and
 * Value then holds that typed object instead of the string. SetItems fills both arrays from
 * key/value pairs, with the value used as the shown text. TypedItems is a separate array with its
 * own setter, and it is the array that Contains searches for a whole-number match.
 */
using System.Linq;

namespace Quaratia.Platform.Component.Commands
{
    public class TypedComboBoxContext : ComboBoxContext
    {
        private string[] _items;
        private object[] _typedItems;

        private int _typedIndex;

        private object[] _typedItemList;

        public int TypedSelectedIndex
        {
            get => _typedIndex;

            set
            {
                _typedIndex = value;
            }
        }

        public bool IsEvent { get; set; }

        public object[] TypedItems
        {
            get => _typedItemList;

            set => _typedItemList = value;
        }

        public TypedComboBoxContext(
            ListStyle style,
            string[] items,
            object[] typedItems,
            int selectedIndex,
            bool editable = true,
            bool isEvent = false) : base(style, items, selectedIndex, editable, CommandType.ValueList)
        {
            _items = items;
            _typedItems = typedItems;

            // Starts at 0 whatever selectedIndex was passed, and is kept apart from SelectedIndex.
            TypedSelectedIndex = 0;
            IsEvent = isEvent;
        }

        public void SetItems(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<object, string>> typedItems)
        {
            // Materialising the pairs once makes both projections read the same sequence, so key
            // and text stay aligned by index.
            typedItems = typedItems.ToList();
            _items = typedItems.Select(x => x.Value).ToArray();
            // This raises the value-changed event through the base setter, and handlers run before
            // _typedItems is replaced on the next line.
            Items = _items;
            _typedItems = typedItems.Select(x => x.Key).ToArray();
        }

        public override int SelectedIndex
        {
            // Matches Value against the typed objects with Equals, so a string equal to a display
            // text is not found and gives -1.
            get => System.Array.IndexOf(_typedItems, Value);

            set => Value = (value == -1) ? null : _typedItems[value];
        }

        public bool Contains(long val)
        {
            return System.Array.Exists(TypedItems, IsAnIntegralTypeOfUsableRange(val));
        }

        /// <summary>
        /// Matches a typed item that is a whole number fitting a long (ulong is left out) and equal
        /// to val.
        /// </summary>
        private static System.Predicate<object> IsAnIntegralTypeOfUsableRange(long val)
        {
            // For example, a boxed int 5 matches val 5, but a boxed double 5.0 does not, because
            // the type test fails before any conversion.
            return item => (item is sbyte || item is byte || item is short || item is ushort || item is int || item is uint || item is long)
                && System.Convert.ToInt64(item) == val;
        }
    }
}
