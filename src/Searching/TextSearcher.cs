/*
 * Finds each occurrence of a configured term in a string and yields it as a TextMatch holding the
 * position and the term's length. A new instance is case-sensitive with an empty term. Search
 * either returns the lazy iterator from FindMatches or, when buffered, runs it to completion into
 * a list. In buffered mode the term and case settings are read once at call time, not while the
 * caller enumerates.
 */
namespace Searching {
    public class TextSearcher : FXy.IXb {
        private bool caseSensitive;

        private string term;

        private bool buffered;

        public TextSearcher() {
            this.SetCaseSensitive(true);
            this.SetTerm("");
        }

        public bool IsCaseSensitive() {
            return this.caseSensitive;
        }

        public void SetCaseSensitive(bool value) {
            this.caseSensitive = value;
        }
	
		public string GetTerm() {
            return this.term;
        }

        public void SetTerm(string value) {
            this.term = value;
        }

        public bool IsBuffered() {
            return this.buffered;
        }

        public void SetBuffered(bool value) {
            this.buffered = value;
        }

        public System.Collections.Generic.IEnumerable<Matching.TextMatch> Search(string text) {
            if (this.IsBuffered()) {
                System.Collections.Generic.IEnumerable<Matching.TextMatch> matches = new System.Collections.Generic.List<Matching.TextMatch>(this.FindMatches(text));
                return matches;
            } else {
                return this.FindMatches(text);
            }
        }
	
		private System.Collections.Generic.IEnumerable<Matching.TextMatch> FindMatches(string text) {
            // Empty text yields no matches, whatever the term.
            if (global::MelsaVan.StringExtensions.IsEmpty(text)) {
                yield break;
            }

            int index = 0;
            while (index >= 0 && index < text.Length) {
                string source = this.IsCaseSensitive() ? text : text.ToLower();
                // With an empty term, IndexOf returns the start index itself, so "ab" yields
                // zero-length matches at 0 and 1.
                index = source.IndexOf(this.GetComparableTerm(), index);
                if (index < 0) {
                    yield break;
                }

                yield return new Matching.TextMatch(index, this.GetTerm().Length);
                // Advancing by one instead of by the term length reports overlapping matches: term
                // "aa" in "aaa" yields indexes 0 and 1.
                index++;
			}
        }

		private string GetComparableTerm() {
            if (this.IsCaseSensitive()) {
                return this.GetTerm();
            } else {
                return this.GetTerm().ToLower();
            }
        }
	}
}
