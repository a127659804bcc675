/*
 * Event data carrying one SearchMatchEntry, set in the constructor and returned by GetEntry.
 */
namespace SearchEntryEvents {
    public class SearchMatchEntryEventArgs : System.EventArgs {
        private readonly SearchEntries.SearchMatchEntry entry;

        public SearchMatchEntryEventArgs(SearchEntries.SearchMatchEntry entry) {
            this.entry = entry;
        }

        public SearchEntries.SearchMatchEntry GetEntry() {
            return this.entry;
        }
	}
}
