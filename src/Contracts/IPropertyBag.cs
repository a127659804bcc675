/*
 * String-keyed object bag on top of INativeWrapper, with an indexer, a lookup, a containment test,
 * key enumeration and two Add forms, one of them keyless.
 */
using System.Collections.Generic;
using ttR;

namespace Contracts
{
	public interface IPropertyBag : INativeWrapper
	{
		object this[string key]
		{
			get;
			set;
		}

		object GetValue(string key);

		bool Contains(string name);

		void Add(object value);

		void Add(string key, object value);

		IEnumerable<string> GetKeys();
	}
}
