/*
 * Reads the selected values out of a sequence of SelectableItem and marks as selected the items
 * that hold a given object.
 */
using System.Collections.Generic;

namespace Selection.Extensions
{
	public static class SelectableItemExtensions
	{
		public static IEnumerable<T> SelectedValues<T>(this IEnumerable<SelectableItem> items)
		{
			// The query runs lazily, and Cast<T> throws during enumeration if a selected value is
			// not a T.
			return System.Linq.Enumerable.Cast<T>(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(items, (SelectableItem selectObject) => selectObject.Selected), (SelectableItem selectObject) => selectObject.Value));
		}

		public static void SelectValue<T>(this IEnumerable<SelectableItem> enumerable, T obj)
		{
			foreach (SelectableItem item in enumerable)
			{
				// The comparison is by reference, so only the same object instance matches; every
				// matching item is selected, and none is deselected.
				if (item.Value != (object)obj)
				{
					continue;
				}
				item.Selected = true;
			}
		}
	}
}
