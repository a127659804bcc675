namespace NXU
{
    /// <summary>
    /// Event data of a replace request from the search (FXl.YXr): the match to replace and the
    /// new text (the readable twin is Quaratia's SearchResultEventArgs).
    /// </summary>
    public class cXX : System.EventArgs
    {
        private readonly SearchEntries.SearchMatchEntry entry;

        public cXX(SearchEntries.SearchMatchEntry entry)
        {
            this.entry = entry;
        }

        public SearchEntries.SearchMatchEntry YT0U()
        {
            return entry;
        }
    }
}
