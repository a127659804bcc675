/*
 * Groups a source sequence by a selected key, collecting a selected value from each item into
 * per-key lists exposed as lVPc groupings. Each GetEnumerator call reruns both selectors over the
 * whole source before yielding anything. The group for null keys, if any, comes first, then the
 * dictionary's groups.
 */
using System.Collections;
using System.Collections.Generic;
using LVaf;
using sVPy;

namespace pVPx
{
	internal class PV6J<TSource, TKey, TValue> : IEnumerable<lVPc<TKey, TValue>>, IEnumerable
	{
		private readonly IEnumerable<TSource> items;

		private readonly gVah<TSource, TKey> keySelector;

		private readonly gVah<TSource, TValue> valueSelector;

		public PV6J(IEnumerable<TSource> keyValuePairs, gVah<TSource, TKey> keySelector, gVah<TSource, TValue> valueSelector)
		{
			items = keyValuePairs;
			this.keySelector = keySelector;
			this.valueSelector = valueSelector;
		}

		public IEnumerator<lVPc<TKey, TValue>> GetEnumerator()
		{
			Grouping nullGroup = null;
			Dictionary<TKey, Grouping> groups = new Dictionary<TKey, Grouping>();
			foreach (TSource item in items)
			{
				TKey key = keySelector.Invoke(item);
				TValue value = valueSelector.Invoke(item);
				// Dictionary cannot store a null key, so such items go to a separate group; for
				// example, keys null, a, null with values 1, 2, 3 give a null group [1, 3] and a
				// group a [2].
				if (key == null)
				{
					if (nullGroup == null)
					{
						nullGroup = new Grouping();
					}
					// For a key that compares equal to null, default(TKey) is null, so the group's
					// key stays null.
					nullGroup.Key = default(TKey);
					nullGroup.Items.Add(value);
				}
				else
				{
					// The first item with a new key creates its group, and later items with that
					// key append to it.
					if (!groups.ContainsKey(key))
					{
						Grouping newGroup = new Grouping();
						newGroup.Key = key;
						groups[key] = newGroup;
					}
					groups[key].Items.Add(value);
				}
			}
			if (nullGroup != null)
			{
				yield return nullGroup;
			}
			foreach (Grouping group in groups.Values)
			{
				yield return group;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Group and the enumerator both read the same Items list, in insertion order.
		/// </summary>
		private class Grouping : lVPc<TKey, TValue>, IEnumerable<TValue>, IEnumerable
		{
			TKey key;

			public readonly List<TValue> Items;

			public TKey Key
			{
				get
				{
					return key;
				}
				set
				{
					key = value;
				}
			}

			public IEnumerable<TValue> Group => Items;

			public IEnumerator<TValue> GetEnumerator()
			{
				return Items.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			public Grouping()
			{
				Items = new List<TValue>();
			}
		}
	}
}
