/*
 * Pairs a search match with a text string, both set once in the constructor and returned unchanged
 * by the getters.
 */
namespace SearchEntries {
    public class SearchMatchEntry {
        private readonly SearchMatches.SearchMatchInfo match;

        private readonly string text;

        public SearchMatchEntry(
            SearchMatches.SearchMatchInfo match,
            string text) {
            this.match = match;
            this.text = text;
        }

        public SearchMatches.SearchMatchInfo GetMatch() {
            return this.match;
        }

        public string GetText() {
            return this.text;
        }
    }
}
