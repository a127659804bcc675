/*
 * Maps each sort order to a localized menu label and lists the orders in a fixed sequence:
 * Ascending and Descending, then optionally the two toggle orders. The sort view binds that string
 * list to a combo box and compares selected indexes against ToInt values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.Client.Dialogs.Aml.Interactions.RepeatersAndDataSets
{
    public static class SortOrderExtensions
    {
        public static int ToInt(this SortOrder order)
        {
            return (int)order;
        }

        public static string ToDisplayString(this SortOrder order)
        {
            switch (order)
            {
                case SortOrder.Ascending:
                    return Quaratia.Locale.Messages.MenuSortAscending;
                case SortOrder.Descending:
                    return Quaratia.Locale.Messages.MenuSortDescending;
                case SortOrder.ToggleAsc:
                    return Quaratia.Locale.Messages.MenuSortToggleAsc;
                case SortOrder.ToggleDesc:
                    return Quaratia.Locale.Messages.MenuSortToggleDesc;
                default:
                    // Any value outside the four named orders gets an empty label rather than an
                    // exception.
                    return "";
            }
        }

        public static IEnumerable<SortOrder> AllOrders(bool withToggle)
        {
            yield return SortOrder.Ascending;
            yield return SortOrder.Descending;
            if (withToggle)
            {
                yield return SortOrder.ToggleAsc;
                yield return SortOrder.ToggleDesc;
            }
        }

        /// <summary>
        /// Labels follow the AllOrders sequence, so with withToggle true, index 2 is the ToggleAsc
        /// label and index 3 is the ToggleDesc label.
        /// </summary>
        public static IEnumerable<string> AllOrderStrings(bool withToggle)
        {
            return AllOrders(withToggle).Select(order => order.ToDisplayString());
        }
    }
}
