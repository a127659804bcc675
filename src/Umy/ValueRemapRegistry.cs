/*
 * Maps an object key and a property key to a table of old-to-new values. Register creates the
 * inner dictionaries when they are first needed. Resolve returns the mapped value, or the caller's
 * default when any level is missing.
 */
namespace Umy
{
	using System.Collections.Generic;
	public class ValueRemapRegistry<TObject, TProperty, TValue>
	{
		private readonly Dictionary<TObject, Dictionary<TProperty, Dictionary<TValue, TValue>>> entries = new Dictionary<TObject, Dictionary<TProperty, Dictionary<TValue, TValue>>>();

		private Dictionary<TObject, Dictionary<TProperty, Dictionary<TValue, TValue>>> Entries
		{
			get
			{
				return this.entries;
			}
		}

		public void Register(TObject objKey, TProperty propKey, TValue oldValue, TValue newValue)
		{
			Dictionary<TProperty, Dictionary<TValue, TValue>> dictionaries;
			if (!this.Entries.TryGetValue(objKey, out dictionaries))
			{
				Dictionary<TProperty, Dictionary<TValue, TValue>> values = new Dictionary<TProperty, Dictionary<TValue, TValue>>();
				dictionaries = values;
				this.Entries[objKey] = values;
			}
			Dictionary<TValue, TValue> values1;
			if (!dictionaries.TryGetValue(propKey, out values1))
			{
				Dictionary<TValue, TValue> values2 = new Dictionary<TValue, TValue>();
				values1 = values2;
				dictionaries[propKey] = values2;
			}
			// A later Register with the same keys and oldValue replaces the earlier value. For
			// example, after registering (o, p, 1 to 2) and then (o, p, 1 to 5), Resolve(o, p, 1,
			// 0) returns 5.
			values1[oldValue] = newValue;
		}

		public TValue Resolve(TObject objKey, TProperty propKey, TValue oldValue, TValue defaultValue)
		{
			Dictionary<TProperty, Dictionary<TValue, TValue>> dictionaries;
			Dictionary<TValue, TValue> values;
			TValue item;
			// The lookups stop at the first missing level. For example, Resolve(o, p, 3, 0)
			// returns 0 when 3 was never registered for o and p.
			if (!this.Entries.TryGetValue(objKey, out dictionaries) || !dictionaries.TryGetValue(propKey, out values) || !values.TryGetValue(oldValue, out item))
			{
				return defaultValue;
			}
			return item;
		}
	}
}
