/*
 * Wraps any IEnumerable's enumerator and exposes Current as CharPattern. The cast happens on each
 * read of Current.
 */
using System.Collections;

using Frame.Interactions.Patterns;

namespace Frame.Interactions.Enumerators
{
	public class CharPatternEnumerator : IEnumerator
	{
		private readonly IEnumerator inner;

		/// <summary>
		/// Takes the source enumerator once, at construction, so each wrapper walks the source only
		/// once unless Reset is called.
		/// </summary>
		public CharPatternEnumerator(IEnumerable enumerable)
		{
			inner = enumerable.GetEnumerator();
		}

		public CharPattern Current => (CharPattern)inner.Current;

		object IEnumerator.Current => inner.Current;

		public bool MoveNext()
		{
			return inner.MoveNext();
		}

		bool IEnumerator.MoveNext()
		{
			return inner.MoveNext();
		}

		public void Reset()
		{
			inner.Reset();
		}

		void IEnumerator.Reset()
		{
			inner.Reset();
		}
	}
}
