/*
 * Holds zones and enumerates them by descending Order, sorting lazily. Add clears the sorted flag,
 * and the next enumeration sorts the list in place once.
 */
using hSt;
using LSO;
using System;
using System.Collections.Generic;

namespace hSt
{
    public class ZoneCollection : IEnumerable<Zone>
    {

        private bool isSorted;
        private readonly List<Zone> zones;

        public IEnumerator<Zone> GetEnumerator()
        {
            if (!isSorted)
            {
                zones.Sort(DescendingOrderComparer.Instance);
                isSorted = true;
            }
            return zones.GetEnumerator();
        }

        public void Add(Zone z)
        {
            zones.Add(z);
            isSorted = false;
        }

        /// <summary>
        /// Removing an item keeps the rest in sorted order, so the flag stays as is.
        /// </summary>
        public void Remove(Zone z) => zones.Remove(z);

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public ZoneCollection()
        {
            zones = new List<Zone>();
        }

        private class DescendingOrderComparer : Comparer<Zone>
        {
            public static readonly DescendingOrderComparer Instance = new DescendingOrderComparer();

            /// <summary>
            /// The arguments are swapped to sort descending, so orders 3 and 1 yield 3 first.
            /// List.Sort is unstable, so equal orders may come in any order.
            /// </summary>
            public override int Compare(Zone x, Zone y) => y.GetOrder().CompareTo(x.GetOrder());
        }
    }
}
