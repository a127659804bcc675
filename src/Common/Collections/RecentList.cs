/*
 * Keeps distinct values most-recent-first under a fixed cap: adding moves a value to the front and
 * evicts the oldest once the cap is exceeded.
 */
using System.Collections.Generic;
using System.Collections;
using eVaz;

namespace Common.Collections
{
	public class RecentList<T> : IEnumerable<T>
	{
		private readonly int _capacity;
		private readonly LinkedList<T> _items = new();
		/// <summary>
		/// Seed items are added in order, so the last one ends up first.
		/// </summary>
		public RecentList(int capacity, IEnumerable<T> items = null)
		{
			_capacity = capacity;
			if (items != null)
			{
				foreach (var item in items)
				{
					Add(item);
				}
			}
		}

		/// <summary>
		/// Returns true only when the value was not already present.
		/// </summary>
		public bool Add(T value)
		{
			bool exist = _items.Contains(value);
			if (exist)
			{
				_items.Remove(value);
			}
			_items.AddFirst(value);
			// With capacity 0 the just-added value is evicted at once.
			if (_items.Count > _capacity)
			{
				_items.RemoveLast();
			}

			return !exist;
		}
		public void Clear()
		{
			_items.Clear();
		}
		public IEnumerator<T> GetEnumerator()
		{
			foreach (var s in _items)
			{
				yield return s;
			}
		}
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		public override string ToString() =>
			mVap.yVCi(this, item => item.ToString() + @"
").TrimEnd(',', '\n');
	}
}
