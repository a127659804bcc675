/*
 * Sorts a source sequence by a chain of keys, each ascending or descending, and re-sorts on every
 * enumeration. The key selectors and orderings sit in two parallel lists, and each `ThenBy` call
 * returns a new instance with copies of both lists plus one more entry, so earlier instances keep
 * their own chains.
 */
using Quaratia.Linq;

namespace LinqOrdering
{
	/// <summary>
	/// Implementation of an ordered enumerable.
	/// </summary>
	internal class OrderedEnumerable<T> : CommonTypes.IOrderedSequence<T>
	{
		/// <summary>
		/// Not readonly because `ThenBy` and `ThenByDescending` assign it on the instance they
		/// build.
		/// </summary>
		private System.Collections.Generic.IEnumerable<T> source;
		/// <summary>
		/// Entry i gives the direction for the key selector at the same index in `keySelectors`;
		/// both lists always grow together.
		/// </summary>
		private readonly System.Collections.Generic.List<Quaratia.Linq.Ordering> orderings;
		private readonly System.Collections.Generic.List<LVaf.gVah<T, System.IComparable>> keySelectors;

		/// <summary>
		/// Leaves `source` null, so the caller must assign it before enumerating.
		/// </summary>
		private OrderedEnumerable()
		{
			dLvA.DLvO.MTTr();
			orderings = new System.Collections.Generic.List<Ordering>();
			keySelectors = new System.Collections.Generic.List<LVaf.gVah<T, System.IComparable>>();
		}

		public OrderedEnumerable(System.Collections.Generic.IEnumerable<T> source, 
			LVaf.gVah<T, System.IComparable> keySelector, 
			Ordering ordering = Ordering.Ascending)
		{
			dLvA.DLvO.MTTr();
			orderings = new System.Collections.Generic.List<Ordering>();
			keySelectors = new System.Collections.Generic.List<LVaf.gVah<T, System.IComparable>>();
			keySelectors.Add(keySelector);
			orderings.Add(ordering);
			this.source = source;
		}

		public CommonTypes.IOrderedSequence<T> ThenBy<TKey>(LVaf.gVah<T, TKey> keySelector)
		{
			// The cast requires each key to implement `IComparable`, or it throws
			// `InvalidCastException` during sorting.
			System.IComparable ascendingKey(T item)
			{
				return (System.IComparable)keySelector(item);
			}
			var result = new OrderedEnumerable<T>();
			result.source = this.source;
			result.orderings.AddRange(this.orderings);
			result.keySelectors.AddRange(this.keySelectors);
			result.orderings.Add(Ordering.Ascending);
			result.keySelectors.Add(new LVaf.gVah<T, System.IComparable>(ascendingKey));
			return result;
		}
		public CommonTypes.IOrderedSequence<T> ThenByDescending<TKey>(LVaf.gVah<T, TKey> keySelector)
		{
			System.IComparable descendingKey(T item)
			{
				return (System.IComparable)keySelector(item);
			}
			var result = new OrderedEnumerable<T>();
			result.source = this.source;
			result.orderings.AddRange(this.orderings);
			result.keySelectors.AddRange(this.keySelectors);
			result.orderings.Add(Ordering.Descending);
			result.keySelectors.Add(new LVaf.gVah<T, System.IComparable>(descendingKey));
			return result;
		}

		public System.Collections.Generic.IEnumerator<T> GetEnumerator()
		{
			// Copies the source so sorting never changes it; rows tied on every key may come out
			// in any order.
			System.Collections.Generic.List<T> sorted = new System.Collections.Generic.List<T>(this.source);
			sorted.Sort(this.Compare);
			return sorted.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		private int Compare(T first, T second)
		{
			int index = 0;
			for (; index < this.keySelectors.Count; index++)
			{
				System.IComparable firstKey = this.keySelectors[index](first);
				System.IComparable secondKey = this.keySelectors[index](second);
				// Descending swaps the operands. For keys 3 and 5, ascending gives a negative
				// result and descending gives a positive one, so 5 sorts first.
				int comparison = this.orderings[index] == Ordering.Ascending ? firstKey.CompareTo(secondKey) : secondKey.CompareTo(firstKey);
				if (comparison != 0)
					return comparison;
			}
			return 0;
		}
	}
}
