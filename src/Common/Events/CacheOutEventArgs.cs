/*
 * An immutable key and value pair for one entry leaving a cache, passed to the CacheOut event
 * handlers.
 */
using System;
namespace Common.Events
{
	public class CacheOutEventArgs<TKey, TValue> : EventArgs
	{
		private readonly TKey _key;
		private readonly TValue _value;
		public CacheOutEventArgs(TKey key, TValue value)
		{
			_key = key;
			_value = value;
		}
		public TKey Key { get => _key; }
		public TValue Value { get => _value; }
	}
}
