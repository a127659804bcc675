/*
 * Holds UI elements in a list that is sorted lazily, so adding many elements costs no sorting
 * until the set is enumerated. Adding clears the sorted flag. The first enumeration after that
 * sorts by Order, highest first, using one shared comparer. The non-generic enumerator goes
 * through the same path, so it also sorts.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Quaratia.Interaction.UIElements;

namespace Janus.Util.Collections {
    /// <summary>
    /// Mutable collection of UI elements, sorted by descending order when it is enumerated.
    /// </summary>
    public class ImmutableSortedSet : IEnumerable<UIElement> {

        private bool sorted;

        private readonly List<UIElement> l;

        public IEnumerator<UIElement> GetEnumerator() {
            if (!sorted) {
                var comparer = SortComparer.Instance;
                l.Sort(comparer);
                sorted = true;
            }
            return l.GetEnumerator();
        }

        public void Add(UIElement t) {
            l.Add(t);
            sorted = false;
        }

        public void Remove(UIElement t) {
            // Removing an item leaves the rest in their sorted order, so the flag is not reset
            // here.
            l.Remove(t);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        public ImmutableSortedSet() {
            l = new List<UIElement>();
        }

        private class SortComparer : Comparer<UIElement>
        {
            static readonly SortComparer instance = new SortComparer();

            public static SortComparer Instance {
                get { return instance; }
            }

            public override int Compare(UIElement x, UIElement y) {
                // The arguments are swapped to sort in descending order, e.g. Orders 1, 3, 2
                // enumerate as 3, 2, 1; List.Sort is unstable, so equal Orders may come in any
                // order.
                return y.Order.CompareTo(x.Order);
            }
        }
    }
}
