using System;
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Platform.Component.Commands
{
    /// <summary>
    /// List items with values. Displayed with Items, with the values at matching indices.
    /// </summary>
    public class ListWithValuesCommandArgument : List
    {
        string[] _listStringItems;
		object[] _itemValues;
        int _selectedValueIndex;
        bool _hideSelectedOption;

        /// <summary>
        /// Creates a new ListWithValuesCommandArgument, with items, positioned at selectedValueIndex.
        /// </summary>
        /// <param name="style">How to display the items.</param>
        /// <param name="items">The items, and their values.</param>
        /// <param name="selected">Which item is initially selected.</param>
        /// <param name="freeform">Whether the sorted items are sorted alphabetically.</param>
        /// <param name="hideSelectedOption">Whether the selected option is hidden.</param>
        public ListWithValuesCommandArgument(ListStyle style, string[] items, object[] itemValues, int selected, bool freeform = true, bool hideSelectedOption = false)
		:   base(style, items, selected, freeform, CommandType.ValueList)
        {
			// Assigned before the arrays; the selected parameter is not used here.
			SelectedValueIndex = 0;
			_itemValues = itemValues;
			_listStringItems = items;
			HideSelectedOption = hideSelectedOption;
        }

        public int SelectedValueIndex
        {
            get { return _selectedValueIndex; }
            set { _selectedValueIndex = value; }
        }

        public bool HideSelectedOption
        {
            get { return _hideSelectedOption; }
            set { _hideSelectedOption = value; }
        }

        /// <summary>
        /// Separate from the array that SelectedIndex uses, so ContainsValue sees only what is
        /// assigned here.
        /// </summary>
        public object[] ItemValues { get; set; }

        /// <summary>
        /// NOTE!
        /// This does not update the SelectedIndex in the control. So everything must be rebuilt.
        /// </summary>
        public IEnumerable<KeyValuePair<object, string>> ItemInformation
        {
            set
            {
                // Materialised once so the labels and values come from the same enumeration and
                // stay index-aligned.
                var keyValuePairs = value.ToList();
                _listStringItems = keyValuePairs.Select(pair => pair.Value).ToArray();
                // Assigning Items raises ItemsUpdated before the values are replaced, so handlers
                // still see the previous values.
                Items = _listStringItems;
                _itemValues = keyValuePairs.Select(pair => pair.Key).ToArray();
            }
        }

        public override int SelectedIndex
        {
            // Value holds the mapped object, so the lookup is against the values; a value absent
            // from the list gives -1.
            get { return Array.IndexOf(_itemValues, Value); }
            set
            {
                Value = value == -1 ? null : _itemValues[value];
            }
        }

		public bool ContainsValue(long value)
		{
			// The long is converted before comparison so it can match values stored in the
			// converted form; throws if ItemValues was never assigned.
			return ItemValues.Contains(ConvertFrom64BitValue(value));
		}

		/// <summary>
		/// A number within the int range is boxed as an int, any other as a long; an int-range
		/// value stored as a long does not compare equal to it.
		/// </summary>
		private static object ConvertFrom64BitValue(long value)
		{
			if (value >= int.MinValue && value <= int.MaxValue)
				return (int)value;
			return value;
		}
    }
}
