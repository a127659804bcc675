/*
 * Event data carrying one SearchMatchInfo, set in the constructor and exposed through the
 * read-only MatchInfo property.
 */
namespace SearchEvents {
    public class SearchMatchEventArgs : System.EventArgs {
        private readonly SearchMatches.SearchMatchInfo matchInfo;

        public SearchMatchEventArgs(SearchMatches.SearchMatchInfo matchInfo) {
            this.matchInfo = matchInfo;
        }

        public SearchMatches.SearchMatchInfo MatchInfo {
            get {
                return this.matchInfo;
            }
        }
	}
}
