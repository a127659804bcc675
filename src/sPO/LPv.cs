using System.Collections.Generic;

namespace sPO
{
	/// <summary>
	/// A map from keys to values, kept in the order they were added (the readable files call
	/// it ColorMap); callers use it as a dictionary.
	/// </summary>
	public class LPv<TKey, TValue> : Dictionary<TKey, TValue>
	{
		/// <summary>
		/// Reading a missing key gives default(TValue) instead of throwing (callers null-check the
		/// read, as with the readable twin SafeCollections.SafeDictionary); setting adds or overwrites.
		/// </summary>
		public new TValue this[TKey key]
		{
			get { TryGetValue(key, out TValue value); return value; }
			set { base[key] = value; }
		}

		/// <summary>
		/// The first key, in the order added, whose value equals the given one; default when no
		/// entry holds it (build A: TwoWayDictionary.GetKeyFromValue).
		/// </summary>
		public TKey GetKeyFromValue(TValue value)
		{
			foreach (KeyValuePair<TKey, TValue> entry in this)
			{
				if (EqualityComparer<TValue>.Default.Equals(entry.Value, value))
				{
					return entry.Key;
				}
			}
			return default(TKey);
		}
	}
}
