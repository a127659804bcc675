using System.Collections.Generic;

namespace ValueListControls {
    using global::ListControls;

    using Quaratia.Platform.Component.Commands;

    ///
    /// The value list control
    ///
    public class ValueListControl : ListControl
    {
		///
		/// The display texts
		///
		private string[] texts;

		///
		/// The values
		///
		private object[] values;

		///
		/// The index
		///
		private int listIndex;

		///
		/// The data type flag
		///
		private bool dataType;

		///
		/// The data items
		///
		private object[] dataItems;

		///
		/// Gets or sets the index
		///
        public int ListIndex {
            get {
                return listIndex;
            }

            set {
                listIndex = value;
            }
        }

		///
		/// Gets or sets the data type flag
		///
        public bool HasDataType {
            get {
                return dataType;
            }

            set {
                dataType = value;
            }
        }

		///
		/// Gets or sets the data items
		///
        public object[] DataItems {
            get {
                return dataItems;
            }

            set {
                dataItems = value;
            }
        }

		///
		/// Initializes a new instance of the ValueListControl class
		///
		/// The list style
		/// The display texts
		/// The values
		/// The default index
		/// true to keep the items sorted, false otherwise
		/// The data type flag
		public ValueListControl(
		ListStyle style,
		string[] texts,
		object[] values,
		int selectedIndex,
		bool sorted = true,
        bool hasDataType = false): base(style, texts, selectedIndex, sorted,
		CommandType.ValueList) {
            VxDz.txDm.oWct5B();
            ListIndex = 0;
            this.values = values;
            // Stored without copying, so later changes to the caller's array show up in texts but
            // not in Items.
            this.texts = texts;
            HasDataType = hasDataType;
        }

		///
		/// Sets the items as value and text pairs
		///
        public IEnumerable<System.Collections.Generic.KeyValuePair<object, string>> ValueItems {
            set {
                value = Wgh.zgc.ITqD<System.Collections.Generic.KeyValuePair<object, string>>(value);
                texts = Wgh.zgc.vTqL<string>(Wgh.zgc.
                iT4p<object, string>(value));
                // Changed handlers run here, before values is replaced on the next line, so they
                // still see the previous values.
                Items = texts;
                values = Wgh.zgc.vTqL<object>(Wgh.zgc.gT4r<object, string>(value));
            }
        }

		///
		/// Gets or sets the selected index
		///
        public override int SelectedIndex {
            get {
                // Looks up Value among the values, not the texts. Array.IndexOf uses Equals and
                // returns -1 when nothing matches.
                return System.Array.IndexOf<object>(values, Value);
            }

            set {
                object selected;
                if (value == -1) {
                    selected = null;
                } else {
                    // The index is a position in values, which follows the unsorted order of the
                    // texts passed in.
                    selected = values[value];
                }

                Value = selected;
            }
        }

		///
		/// Determines whether the specified value exists
		///
		/// The value
		/// true if the value exists in the control, false otherwise
		public bool ContainsValue(
		long value) {
            // Searches DataItems, not values, so it depends on DataItems being set.
            return Wgh.zgc.zT4Q<object>(DataItems, eWp5(value));
        }

		///
		/// A number within the int range is boxed as an int, any other as a long, so it compares
		/// equal to a value stored as either (the readable ListWithValuesCommandArgument's
		/// ConvertFrom64BitValue). The menus set it as the value of the entry at an index.
		///
		public object eWp5(
		long value) {
            if (value >= int.MinValue && value <= int.MaxValue) {
                return (int)value;
            }

            return value;
        }

		///
		/// Whether the entry at the index is the current value
		///
		public bool SWpe(
		int index) {
            return Equals(Value, eWp5(index));
        }
    }
}
