/*
 * Describes one search result: its kind, the object it was found in, an owner id, a start and
 * length, and the options used. All of these are fixed at construction. Alongside them it carries
 * a mutable string-keyed dictionary for extra values. Each predicate method compares the stored
 * kind with a single SearchMatchType member.
 */
namespace SearchMatches {
    public class SearchMatchInfo {
        private readonly object source;

        private readonly System.Guid ownerId;

        private readonly Quaratia.Component.SearchMatchType matchType;

        /// <summary>
        /// Start and length are stored as given, with no range check against the source.
        /// </summary>
        private readonly int start;

        private readonly int length;

        private readonly xJ7.PJQ options;

        /// <summary>
        /// Only the reference is readonly: callers of GetValues add and change entries in this
        /// dictionary in place, and those changes are shared by everyone holding this instance.
        /// </summary>
        private readonly System.Collections.Generic.IDictionary<string, object> values;

        public SearchMatchInfo(Quaratia.Component.SearchMatchType matchType, object source, System.Guid ownerId, int start, int length, xJ7.PJQ options) {
            // A SortedDictionary, so enumerating the values yields them in key order rather than
            // in insertion order.
            this.values = new System.Collections.Generic.SortedDictionary<string, object>();
            this.matchType = matchType;
            this.source = source;
            this.ownerId = ownerId;
            this.start = start;
            this.length = length;
            this.options = options;
        }

        public object GetSource() {
            return this.source;
        }

        public System.Guid GetOwnerId() {
            return this.ownerId;
        }

        public Quaratia.Component.SearchMatchType GetMatchType() {
            return this.matchType;
        }

        public int GetStart() {
            return this.start;
        }

        public int GetLength() {
            return this.length;
        }

        public xJ7.PJQ Options {
            get {
                return this.options;
            }
        }
	
		public System.Collections.Generic.IDictionary<string, object> GetValues() {
            return this.values;
        }
	
		/// <summary>
		/// Like the Is* methods, Annotation, Label and Finish each test the stored kind against one
		/// enum member.
		/// </summary>
		public bool Annotation() {
            return (this.GetMatchType() == Quaratia.Component.SearchMatchType.Annotation);
        }

        public bool IsTextObject() {
            return (this.GetMatchType() == Quaratia.Component.SearchMatchType.TextObject);
        }

        public bool IsInteraction() {
            return (this.GetMatchType() == Quaratia.Component.SearchMatchType.Interaction);
        }

        public bool Label() {
            return (this.GetMatchType() == Quaratia.Component.SearchMatchType.Label);
        }

        public bool IsNotFound() {
            return (this.GetMatchType() == Quaratia.Component.SearchMatchType.NotFound);
        }

        public bool Finish() {
            return (this.GetMatchType() == Quaratia.Component.SearchMatchType.Finish);
        }

        public bool IsPageNote() {
            return (this.GetMatchType() == Quaratia.Component.SearchMatchType.PageNote);
        }
	}
}
