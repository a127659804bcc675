using System;

namespace Contracts
{
	/// <summary>
	/// Disposable store of class-typed items by key; because TKey is contravariant, an
	/// IKeyedStore&lt;object, T&gt; can serve where an IKeyedStore&lt;string, T&gt; is expected.
	/// </summary>
	public interface IKeyedStore<in TKey, TItem> : IDisposable where TItem : class
	{
		bool ContainsKey(TKey key, bool strict = false);

		TItem Get(TKey key);

		TItem this[TKey key]
		{
			get;
			set;
		}
	}
}
