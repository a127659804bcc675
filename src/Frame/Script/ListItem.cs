/*
 * List entry that carries display text, a value and a path. It sorts only by an internal SortOrder
 * number.
 */
using System;

namespace Frame.Script
{
	public class ListItem : IComparable
	{
		/// <summary>
		/// All three strings start as empty strings, so constructors that leave some of them unset
		/// still never return null.
		/// </summary>
		private string itemValue = "";
		private string itemPath = "";
		private string itemText = "";
		private int sortOrder;

		public ListItem()
		{
		}

		public ListItem(string myText, string myValue, string myPath)
		{
			Text = myText;
			Value = myValue;
			Path = myPath;
		}

		public ListItem(string myText, string myValue)
		{
			Text = myText;
			Value = myValue;
		}

		public ListItem(string myText)
		{
			Text = myText;
		}

		/// <summary>
		/// The only constructor that sets SortOrder. The others leave it at zero, so such items
		/// compare as equal.
		/// </summary>
		internal ListItem(string myText, int SortOrder)
		{
			Text = myText;
			this.SortOrder = SortOrder;
		}

		/// <summary>
		/// Compares only SortOrder, so items with equal text but different orders sort apart. An
		/// argument that is not a ListItem throws InvalidCastException.
		/// </summary>
		public int CompareTo(object Node)
		{
			return SortOrder.CompareTo(((ListItem)Node).SortOrder);
		}

		public string Value
		{
			get { return itemValue; }
			set { itemValue = value; }
		}

		public string Path
		{
			get { return itemPath; }
			set { itemPath = value; }
		}

		public string Text
		{
			get { return itemText; }
			set { itemText = value; }
		}

		internal int SortOrder
		{
			get { return sortOrder; }
			set { sortOrder = value; }
		}

		/// <summary>
		/// Returns Text, so lists that display items through ToString show the text.
		/// </summary>
		public override string ToString()
		{
			return Text;
		}
	}
}
