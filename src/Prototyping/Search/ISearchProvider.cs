/*
 * Search maps a text query to a sequence of fX6 results.
 */
using System.Collections.Generic;

using WXR;

namespace Prototyping.Search
{
	public interface ISearchProvider {
		IEnumerable<fX6> Search(string text);
	}
}
