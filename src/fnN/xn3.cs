using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace fnN
{
	/// <summary>
	/// Values attached to elements under pnc.hno keys (grid row/column, edit text, ...): kept beside
	/// the element, without the element knowing of them, for as long as the element lives.
	/// </summary>
	public static class xn3
	{
		private static readonly ConditionalWeakTable<object, Dictionary<object, object>> values =
			new ConditionalWeakTable<object, Dictionary<object, object>>();

		/// <summary>Reads the value attached to the element under the key, or the key's default value.</summary>
		public static T AsF1<T>(object element, pnc.hno<T> key)
		{
			Dictionary<object, object> store;
			object value;
			if (element != null && values.TryGetValue(element, out store))
			{
				lock (store)
				{
					if (store.TryGetValue(key, out value))
					{
						return (T)value;
					}
				}
			}
			return key.DefaultValue;
		}

		/// <summary>Attaches the value to the element under the key (replacing any value stored before).</summary>
		public static void TsF3<T>(object element, pnc.hno<T> key, T value)
		{
			Dictionary<object, object> store = values.GetValue(element, delegate (object e) { return new Dictionary<object, object>(); });
			lock (store)
			{
				store[key] = value;
			}
		}
	}
}
