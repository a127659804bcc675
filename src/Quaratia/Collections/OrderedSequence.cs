/*
 * Sorts a source sequence by a first key and any number of later keys, each ascending or
 * descending. Key selectors and directions sit in two parallel lists, where index i of one belongs
 * with index i of the other. ThenBy and ThenByDescending leave the instance they are called on
 * unchanged and return a new one with one more entry. Sorting happens only when the sequence is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using Quaratia.Linq;

namespace Quaratia.Collections
{
    class OrderedSequence<T> : CommonTypes.IOrderedSequence<T>, IEnumerable<T>
    {
        private IEnumerable<T> sequence;
        private readonly List<Ordering> orderings;
        private readonly List<Func<T, IComparable>> keySelectors;

        private OrderedSequence() : base()
        {
            orderings = new List<Ordering>();
            keySelectors = new List<Func<T, IComparable>>();
        }

        public OrderedSequence(IEnumerable<T> sequence, Func<T, IComparable> keySelector, Ordering order = Ordering.Ascending)
            : this()
        {
            keySelectors.Add(keySelector);
            orderings.Add(order);

            this.sequence = sequence;
        }

        public CommonTypes.IOrderedSequence<T> ThenBy<TKey>(LVaf.gVah<T, TKey> keySelector)
        {
            var storedKeySelector = keySelector;

            var orderedSequence = new OrderedSequence<T>
            {
                sequence = sequence
            };
            // Copying both lists keeps the original ordering reusable on its own, while both
            // instances still share the same source sequence.
            orderedSequence.orderings.AddRange(orderings);
            orderedSequence.keySelectors.AddRange(keySelectors);

            orderedSequence.orderings.Add(Ordering.Ascending);
            // Casting to IComparable boxes value-type keys, and a key type that does not implement
            // IComparable throws InvalidCastException only once sorting runs.
            orderedSequence.keySelectors.Add(item => (IComparable)storedKeySelector(item));

            return orderedSequence;
        }

        public CommonTypes.IOrderedSequence<T> ThenByDescending<TKey>(LVaf.gVah<T, TKey> keySelector)
        {
            var storedKeySelector = keySelector;

            var orderedSequence = new OrderedSequence<T>
            {
                sequence = sequence
            };
            orderedSequence.orderings.AddRange(orderings);
            orderedSequence.keySelectors.AddRange(keySelectors);

            orderedSequence.orderings.Add(Ordering.Descending);
            orderedSequence.keySelectors.Add(item => (IComparable)storedKeySelector(item));

            return orderedSequence;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The source is read and sorted again on every enumeration, so later changes to it
            // show up; List.Sort is not stable, so items equal on every key may come out in any
            // order.
            var enumerator = new List<T>(sequence);
            enumerator.Sort(Compare);
            return enumerator.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private int Compare(T item1, T item2)
        {
            // Keys are tried in the order they were added, and the first nonzero result decides.
            // With age ascending and then name descending, (30, "Bo") and (30, "Al") tie on age,
            // then the reversed name comparison puts "Bo" first.
            for (int i = 0; i < keySelectors.Count; i++)
            {
                var key1 = keySelectors[i](item1);
                var key2 = keySelectors[i](item2);
                var comparison = orderings[i] == Ordering.Ascending ? 
                    key1.CompareTo(key2) : key2.CompareTo(key1);

                if (comparison != 0)
                {
                    return comparison;
                }
            }

            return 0;
        }
    }
}
