/*
 * Keyed, enumerable group of elements; covariance lets a group of derived types pass as a group of
 * base types.
 */
using System.Collections;
using System.Collections.Generic;

namespace Prototyping.Collections
{
	public interface IKeyedGroup<out TKey, out TElement> : IEnumerable<TElement>, IEnumerable
	{
		TKey Key { get; }

		IEnumerable<TElement> Group { get; }
	}
}
