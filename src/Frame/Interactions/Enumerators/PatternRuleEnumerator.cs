using System.Collections;

using Frame.Interactions.Rules;

namespace Frame.Interactions.Enumerators
{
	/// <summary>
	/// Wraps any IEnumerable and casts each current element to PatternRule, so a non-PatternRule
	/// element throws on Current.
	/// </summary>
	public class PatternRuleEnumerator : IEnumerator
	{
		private readonly IEnumerator inner;

		public PatternRuleEnumerator(IEnumerable enumerable)
		{
			// The inner enumerator is taken once here; Reset is passed straight through to it.
			inner = enumerable.GetEnumerator();
		}

		public PatternRule Current => (PatternRule)inner.Current;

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
