/*
 * Performs an inner join of two sequences by key, either one result per matching pair or one
 * grouped result per outer item. Construction only stores the sequences and delegates, and nothing
 * is read until enumeration. Each enumeration first buckets the inner sequence by key, then walks
 * the outer sequence once and looks up each outer key. Which selector was supplied decides the
 * output mode.
 */
namespace LinqJoin
{
	/// <summary>
	/// Producing LINQ style joins on lists.
	/// </summary>
	/// <typeparam name="TOuter">The outer list type.</typeparam>
	/// <typeparam name="TInner">The inner list type.</typeparam>
	/// <typeparam name="TKey">The join key.</typeparam>
	/// <typeparam name="TResult">The result type.</typeparam>
	internal class JoinEnumerable<TOuter, TInner, TKey, TResult> : System.Collections.Generic.IEnumerable<TResult>
	{
		private readonly System.Collections.Generic.IEnumerable<TOuter> outer;
		private readonly System.Collections.Generic.IEnumerable<TInner> inner;
		private readonly LVaf.gVah<TOuter, TKey> outerKeySelector;
		private readonly LVaf.gVah<TInner, TKey> innerKeySelector;
		/// <summary>
		/// Exactly one of resultSelector and groupResultSelector is set, depending on the
		/// constructor used; the other stays null.
		/// </summary>
		private readonly QVaW.VVav<TOuter, TInner, TResult> resultSelector;
		private readonly QVaW.VVav<TOuter, System.Collections.Generic.IEnumerable<TInner>, TResult> groupResultSelector;

		public JoinEnumerable(System.Collections.Generic.IEnumerable<TOuter> outer, System.Collections.Generic.IEnumerable<TInner> inner,
			LVaf.gVah<TOuter, TKey> outerKeySelector, LVaf.gVah<TInner, TKey> innerKeySelector, QVaW.VVav<TOuter, TInner, TResult> resultSelector)
		{
			dLvA.DLvO.MTTr();
			this.outer = outer;
			this.inner = inner;
			this.outerKeySelector = outerKeySelector;
			this.innerKeySelector = innerKeySelector;
			this.resultSelector = resultSelector;
		}
		public JoinEnumerable(System.Collections.Generic.IEnumerable<TOuter> outer, System.Collections.Generic.IEnumerable<TInner> inner,
			LVaf.gVah<TOuter, TKey> outerKeySelector, LVaf.gVah<TInner, TKey> innerKeySelector, QVaW.VVav<TOuter, System.Collections.Generic.IEnumerable<TInner>, TResult> groupResultSelector)
		{
			dLvA.DLvO.MTTr();
			this.outer = outer;
			this.inner = inner;
			this.outerKeySelector = outerKeySelector;
			this.innerKeySelector = innerKeySelector;
			this.groupResultSelector = groupResultSelector;
		}

		public System.Collections.Generic.IEnumerator<TResult> GetEnumerator()
		{
			// Inner items are grouped with the dictionary's default equality comparer and keep
			// their original order in each list; this is rebuilt on every enumeration, so changes
			// to inner between enumerations are seen.
			System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.List<TInner>> groups = new System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.List<TInner>>();
			foreach (var innerItem in this.inner)
			{
				TKey innerKey = this.innerKeySelector(innerItem);
				if (!groups.TryGetValue(innerKey, out var group))
				{
					group = new System.Collections.Generic.List<TInner>();
					groups[innerKey] = group;
				}
				group.Add(innerItem);
			}
			// A non-null resultSelector selects pairwise mode. Example: inner a1(k1), a2(k1),
			// b(k2) and outer x(k1), y(k3) yield (x,a1) then (x,a2); y has no match and yields
			// nothing.
			if (this.resultSelector != null)
				foreach (var outerItem in this.outer)
				{
					TKey outerKey = this.outerKeySelector(outerItem);
					if (groups.TryGetValue(outerKey, out var matches))
					{
						foreach (var match in matches)
						{
							yield return this.resultSelector(outerItem, match);
						}
					}
				}
			else
				foreach (var outerItem in this.outer)
				{
					TKey outerKey = this.outerKeySelector(outerItem);
					// Group mode passes the stored list itself, not a copy, and skips outer items
					// without a match, so the example above produces only (x, [a1, a2]).
					if (groups.TryGetValue(outerKey, out var matches))
					{
						yield return this.groupResultSelector(outerItem, matches);
					}
				}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
