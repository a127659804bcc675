/*
 * Keeps distinct values as the keys of a dictionary whose values are unused placeholders, so
 * membership, adding and removing all go through key lookup. Adding an existing value overwrites
 * its entry and leaves the count unchanged.
 */
namespace SetCollections
{
	/// <summary>
	/// Represents a set of {T}.
	/// </summary>
	/// <typeparam name="T">The data type.</typeparam>
	public class Set<T> : System.Collections.Generic.ICollection<T>
	{
		private readonly System.Collections.Generic.Dictionary<T, byte> items;

		public Set()
		{
			dLvA.DLvO.MTTr();
			items = new System.Collections.Generic.Dictionary<T, byte>();
		}
		public Set(System.Collections.Generic.IEnumerable<T> items) : this()
		{
			dLvA.DLvO.MTTr();
			foreach (var item in items)
				this.items[item] = 0;
		}
		/// <summary>
		/// The cast makes this chain to the sequence constructor rather than back to itself.
		/// </summary>
		public Set(params T[] items) : this((System.Collections.Generic.IEnumerable<T>)items)
		{
			dLvA.DLvO.MTTr();
		}
		/// <summary>
		/// Takes the given dictionary as its storage without copying; Copy passes it a fresh
		/// dictionary so the two sets share no storage.
		/// </summary>
		private Set(System.Collections.Generic.Dictionary<T, byte> items)
		{
			dLvA.DLvO.MTTr();
			this.items = items;
		}

		/// <summary>
		/// Get a copy of this collection.
		/// </summary>
		/// <returns>A copy of this collection.</returns>
		public Set<T> Copy()
		{
			return new Set<T>(new System.Collections.Generic.Dictionary<T, byte>(this.items));
		}
		public void Add(T item)
		{
			items[item] = 0;
		}
		public void Add(System.Collections.Generic.IEnumerable<T> items)
		{
			foreach (var item in items)
				this.Add(item);
		}
		public void CopyTo(T[] array, int arrayIndex)
		{
			items.Keys.CopyTo(array, arrayIndex);
		}
		/// <summary>
		/// Returns false when the item is absent; the sequence overload ignores that result.
		/// </summary>
		public bool Remove(T item)
		{
			return items.Remove(item);
		}
		public void Remove(System.Collections.Generic.IEnumerable<T> items)
		{
			foreach (var item in items)
				this.Remove(item);
		}
		public void Clear()
		{
			items.Clear();
		}

		public int Count { get { return items.Count; } }
		public bool IsReadOnly { get { return false; } }
		public T this[int index]
		{
			get
			{
				var entry = eVaz.mVap.yVRs(this.items, index);
				return entry.Key;
			}
		}

		public bool Contains(T item)
		{
			return items.ContainsKey(item);
		}
		public System.Collections.Generic.IEnumerable<T> Intersection(System.Collections.Generic.IEnumerable<T> other)
		{
			// The sequence tested is other rather than this set, with each of its items checked
			// against this set through ContainsItem.
			return eVaz.mVap.CVkx(other, this.ContainsItem);
		}
		public System.Collections.Generic.IEnumerable<T> Difference(System.Collections.Generic.IEnumerable<T> other)
		{
			return eVaz.mVap.CVkx(this, item => !eVaz.mVap.IVRU(other, item));
		}

		public System.Collections.Generic.IEnumerator<T> GetEnumerator()
		{
			foreach (var item in this.items.Keys)
				yield return item;
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public void Sort()
		{
			// Rebuilds the dictionary from the keys sorted with the default comparer, after
			// clearing it.
			var sorted = eVaz.mVap.lVD1(this.items.Keys);
			sorted.Sort();
			this.items.Clear();
			foreach (var item in sorted)
				this.items[item] = 0;
		}

		public override string ToString()
		{
			return this.GetType().Name + @"{" + eVaz.mVap.VV6C(this, false);
		}
		private bool ContainsItem(T item)
		{
			return Contains(item);
		}
	}
}
