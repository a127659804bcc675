using System.Collections.Generic;

namespace sPO
{
	/// <summary>
	/// A map from keys to values, kept in the order they were added (the readable files call
	/// it ColorMap); callers use it as a dictionary.
	/// </summary>
	public class LPv<TKey, TValue> : Dictionary<TKey, TValue>
	{
	}
}
