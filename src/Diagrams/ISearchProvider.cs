/*
 * Returns the text matches a provider finds for a given search string.
 */
using System.Collections.Generic;

namespace Diagrams {
    public interface ISearchProvider
    {
        IEnumerable<Matching.TextMatch> Search(string text);
    }
}
