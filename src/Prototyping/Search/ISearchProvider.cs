/*
 * Declares a search contract that turns input text into a sequence of text matches.
 */
using System.Collections.Generic;

using Matching;

namespace Prototyping.Search
{
	public interface ISearchProvider {
		IEnumerable<TextMatch> Search(string text);
	}
}
