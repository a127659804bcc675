/*
 * Runs text searches over a diagram's objects, nested containers, page notes and object notes, and
 * hands matches to listeners one at a time. Search builds a lazy chain of iterators and stores its
 * enumerator. Next then pulls one match per call and raises MatchChanged, so no text is scanned
 * until Next runs. Replace raises ReplaceRequested for the current match and then advances. When
 * the client's active view changes, the last options are pointed at the new diagram and the search
 * is rebuilt. FindAll and FindInFile return matches directly rather than stepping through them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Component;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace Quaratia.Search
{
    public partial class SearchEngine {
        /// <summary>
        /// Options of the last Search or FindAll. Null means no search is active, so view changes
        /// are ignored.
        /// </summary>
        private SearchOptions options;
        /// <summary>
        /// Lazy enumerator over the pending matches. Next requires that Search has set it.
        /// </summary>
        private IEnumerator<SearchMatch> matchesEnum;
        /// <summary>
        /// Counts the matches Next has returned since the last Search. Next uses it to tell
        /// NotFound (zero) from Finish.
        /// </summary>
        private int currMatchIndex;
        private readonly Client client;
        private readonly TextMatcher textMatcher;
        private readonly EventList<MatchEventArgs> matchChanged;
        private readonly EventList<OperationEventArgs> replaceRequested;
        private readonly EventList searchChanged;
        private SearchMatch currMatch;

        public event MatchEventHandler MatchChanged {
            add { matchChanged.Add(value, true); }
            remove { matchChanged.Remove(value); }
        }

        public event OperationEventHandler ReplaceRequested {
            add { replaceRequested.Add(value, true); }
            remove { replaceRequested.Remove(value); }
        }

        public event EventHandler SearchChanged {
            add { searchChanged.Add(value, true); }
            remove { searchChanged.Remove(value); }
        }

        private void OnMatchChanged(MatchEventArgs args) {
            matchChanged.Raise(this, args);
        }

        private void OnReplaceRequested(OperationEventArgs args) {
            replaceRequested.Raise(this, args);
        }

        public void OnSearchChanged(EventArgs args) {
            searchChanged.Raise(this, args);
        }

        public SearchEngine(Client client) {
            textMatcher = new TextMatcher();
            matchChanged = new EventList<MatchEventArgs>();
            replaceRequested = new EventList<OperationEventArgs>();
            searchChanged = new EventList();
            this.client = client;
            this.client.ActiveViewChanged += new EventHandler(OnActiveViewChanged);
        }

        /// <summary>
        /// Keeps an active search in step with the view. If no view is left, all search state is
        /// dropped. If there is a new view, the search restarts from its top.
        /// </summary>
        private void OnActiveViewChanged(object sender, EventArgs args) {
            CurrentMatch = null;
            if (options == null) {
                return;
            }
            if (client.ActiveView == null) {
                matchesEnum = null;
                options = null;
                currMatchIndex = 0;
                return;
            }
            if (options.Diagram == null) {
                return;
            }
            // The active view is either this diagram type itself or a Page, whose Diagram is used
            // instead.
            global::pJE.tJh diagram = client.ActiveView as global::pJE.tJh;
            if (diagram == null) {
                diagram = ((Page)client.ActiveView).Diagram;
            }
            options.SetDiagram(diagram);
            // Clearing the selection makes GetStartObject return null, so the rebuilt search
            // covers every object.
            options.SetSelection(null);
            Search(options);
        }

        /// <summary>
        /// Picks the top-left selected object (by CompareLocation) and maps it to its top-level
        /// object. The selection is copied first so sorting leaves options.Selection untouched.
        /// Returns null for a missing or empty selection.
        /// </summary>
        private DiagramObject GetStartObject() {
            if (options.Selection == null) {
                return null;
            }
            var selection = new List<DiagramObject>(options.Selection);
            if (selection.Count == 0) {
                return null;
            }
            SortByLocation(selection);
            return DiagramUtil.GetTopLevelObject(selection[0], false);
        }

        /// <summary>
        /// Only prepares the matches and scans nothing. The caller must call Next to get the first
        /// match. Object notes are appended last, and only when MatchNotes is set.
        /// </summary>
        public void Search(SearchOptions options) {
            CurrentMatch = null;
            this.options = options;
            textMatcher.SetText(options.Text);
            textMatcher.SetMatchCase(options.MatchCase);
            IEnumerable<SearchMatch> matches = FindInObjects(this.options.Diagram.DiagramObjects, GetStartObject(), this.options);
            Page page = this.options.Diagram.Owner as Page;
            if (options.MatchPageNotes && !(this.options.Diagram is MasterDiagram) && page != null) {
                matches = Concat(matches, FindInPageNotes(page, this.options));
            }
            if (options.MatchNotes) {
                matches = Concat(matches, FindInObjectNotes(page, this.options));
            }
            matchesEnum = matches.GetEnumerator();
            currMatchIndex = 0;
        }

        /// <summary>
        /// Lazy concatenation, so the second sequence is not touched until the first is exhausted.
        /// </summary>
        private IEnumerable<T> Concat<T>(IEnumerable<T> first, IEnumerable<T> second) {
            foreach (var item in first) {
                yield return item;
            }
            foreach (var item in second) {
                yield return item;
            }
        }

        public SearchMatch CurrentMatch {
            get { return currMatch; }
            private set { currMatch = value; }
        }

        public void ShowMatch(SearchMatch match) {
            OnMatchChanged(new MatchEventArgs(match));
        }

        /// <summary>
        /// A successful MoveNext reports the match. Otherwise a NotFound or Finish match with a
        /// null target and index -1 is reported, depending on whether any match was seen since
        /// Search.
        /// </summary>
        public void Next() {
            if (matchesEnum.MoveNext()) {
                currMatchIndex++;
                CurrentMatch = matchesEnum.Current;
                OnMatchChanged(new MatchEventArgs(matchesEnum.Current));
            } else {
                CurrentMatch = null;
                if (currMatchIndex == 0) {
                    OnMatchChanged(new MatchEventArgs(new SearchMatch(SearchMatchType.NotFound, null, Guid.Empty, -1, 0, options)));
                } else {
                    OnMatchChanged(new MatchEventArgs(new SearchMatch(SearchMatchType.Finish, null, Guid.Empty, -1, 0, options)));
                }
            }
        }

        /// <summary>
        /// The replacement itself is left to ReplaceRequested handlers. Views are refreshed and the
        /// search advances even when there is no current match.
        /// </summary>
        public void Replace(string newText, Client client) {
            if (CurrentMatch != null) {
                OnReplaceRequested(new OperationEventArgs(new ReplaceMatchOperation(CurrentMatch, newText)));
            }
            client.RefreshViews();
            Next();
        }

        /// <summary>
        /// Returns the object and page-note matches without touching the stepping state. Unlike
        /// Search, it does not add object-note matches or clear CurrentMatch.
        /// </summary>
        public IEnumerable<SearchMatch> FindAll(SearchOptions options) {
            this.options = options;
            textMatcher.SetText(this.options.Text);
            textMatcher.SetMatchCase(this.options.MatchCase);
            IEnumerable<SearchMatch> matches = FindInObjects(options.Diagram.DiagramObjects, GetStartObject(), options);
            Page page = this.options.Diagram.Owner as Page;
            if (options.MatchPageNotes && !(this.options.Diagram is MasterDiagram) && page != null) {
                matches = Concat(matches, FindInPageNotes(page, this.options));
            }
            return matches;
        }

        private void SortByLocation(List<DiagramObject> objects) {
            objects.Sort(CompareLocation);
        }

        /// <summary>
        /// Orders objects top to bottom, then left to right. For example, (0,0), (10,0) and (0,5)
        /// sort in that order, because Y decides unless the Y values are equal.
        /// </summary>
        private static int CompareLocation(DiagramObject obj1, DiagramObject obj2) {
            double dy = obj1.Location.Y - obj2.Location.Y;
            double dx = obj1.Location.X - obj2.Location.X;
            if (dy == 0) {
                if (dx == 0) {
                    return 0;
                }
                return dx < 0 ? -1 : 1;
            }
            return dy < 0 ? -1 : 1;
        }

        /// <summary>
        /// Matches carry a null target. The field and the note are kept in Store under "propName"
        /// and "rvObject". Notes come from this.options.Diagram, while the page only supplies the
        /// package id.
        /// </summary>
        private IEnumerable<SearchMatch> FindInObjectNotes(Page page, SearchOptions options) {
            if (page == null) {
                yield break;
            }
            foreach (var note in this.options.Diagram.ObjectNotes) {
                foreach (var field in note.FieldSet.GetFields()) {
                    string propName = field.Name;
                    foreach (var textMatch in FindText(note, x => x.GetValue(propName))) {
                        var match = new SearchMatch(SearchMatchType.Annotation, null, page.PackageId, textMatch.StartIndex, options.Text.Length, options);
                        match.Store["propName"] = field;
                        match.Store["rvObject"] = note;
                        yield return match;
                    }
                }
            }
        }

        /// <summary>
        /// Searches every field of the page annotation. Each match keeps its field in Store under
        /// "propName".
        /// </summary>
        private IEnumerable<SearchMatch> FindInPageNotes(Page page, SearchOptions options) {
            if (page == null) {
                yield break;
            }
            var note = page.Annotation;
            foreach (var field in note.FieldSet.GetFields()) {
                string propName = field.Name;
                foreach (var textMatch in FindText(note, x => x.GetValue(propName))) {
                    var match = new SearchMatch(SearchMatchType.PageNote, page, page.PackageId, textMatch.StartIndex, options.Text.Length, options);
                    match.Store["propName"] = field;
                    yield return match;
                }
            }
        }

        /// <summary>
        /// Walks up from obj through R0Tc while each step yields a DiagramObject. It is true if
        /// ancestor is met on the way, and obj itself is not counted.
        /// </summary>
        private bool IsAncestor(DiagramObject ancestor, DiagramObject obj) {
            var parent = obj.R0Tc() as DiagramObject;
            while (parent != null) {
                if (parent == ancestor) {
                    return true;
                }
                parent = parent.R0Tc() as DiagramObject;
            }
            return false;
        }

        /// <summary>
        /// Re-reads the text and reruns the matcher after each yield, then takes the first match
        /// starting after the previous one. Text that changes between steps, for example after a
        /// replace, is therefore searched as it now stands.
        /// </summary>
        private IEnumerable<TextMatch> FindText<T>(T item, Func<T, string> getText) {
            var textMatch = textMatcher.Search(getText(item)).FirstOrDefault();
            while (textMatch != null) {
                yield return textMatch;
                int lastStartIndex = textMatch.StartIndex;
                textMatch = textMatcher.Search(getText(item)).Where(m => m.StartIndex > lastStartIndex).FirstOrDefault();
            }
        }

        /// <summary>
        /// Objects are visited in location order. With a start object, scanning begins at the first
        /// object that is it or one of its ancestors. If neither appears, nothing is yielded at
        /// this level.
        /// </summary>
        private IEnumerable<SearchMatch> FindInObjects(IEnumerable<DiagramObject> from, DiagramObject startObj, SearchOptions options) {
            var objects = new List<DiagramObject>(from);
            SortByLocation(objects);
            int start = 0;
            if (startObj != null) {
                while (start < objects.Count && objects[start] != startObj && !IsAncestor(objects[start], startObj)) {
                    start++;
                }
            }
            for (int i = start; i < objects.Count; i++) {
                var obj = objects[i];
                foreach (var textMatch in FindText(obj, x => x.Text)) {
                    // Text matches use the matcher's reported length, while label matches below
                    // use the search text's length.
                    yield return new SearchMatch(SearchMatchType.TextObject, obj, obj.WCEd(), textMatch.StartIndex, textMatch.Length, options);
                }
                var container = obj as IDiagramObjectContainer;
                if (container != null) {
                    // Nested objects are searched depth-first right after their container's text,
                    // with no start object and InlineLink objects left out.
                    foreach (var match in FindInObjects(DiagramObjectFilter.Without<InlineLink>(container.DiagramObjects), null, options)) {
                        yield return match;
                    }
                }
                if (options.MatchNotes) {
                    foreach (var textMatch in FindText(obj, x => x.Name)) {
                        yield return new SearchMatch(SearchMatchType.Label, obj, obj.WCEd(), textMatch.StartIndex, options.Text.Length, options);
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the matches of every package and variant content in the file, skipping null
        /// content.
        /// </summary>
        public IEnumerable<SearchMatch> FindInFile(SearchOptions options, ProjectFile file) {
            foreach (var entry in GetPackageContents(options, file)) {
                var content = entry.Item3;
                if (content == null) {
                    continue;
                }
                foreach (var match in FindInPackage(options, content, entry.Item1, entry.Item2)) {
                    yield return match;
                }
            }
        }

        /// <summary>
        /// Sums newText.Length minus the match length once for each directly preceding match with
        /// the same Target. For example, a 4-character replacement of a 2-character match with two
        /// such predecessors gives 4.
        /// </summary>
        private int GetReplaceOffset(List<SearchMatch> matches, int index, string newText) {
            int offset = 0;
            SearchMatch match = matches[index];
            for (int i = index - 1; i >= 0 && matches[i].Target == match.Target; i--) {
                offset += newText.Length - match.Length;
            }
            return offset;
        }

        /// <summary>
        /// The read scope opened on the file lasts until enumeration ends or the enumerator is
        /// disposed. Guid.Empty is tried first, ahead of the package's variant ids, and pairs with
        /// no content are skipped.
        /// </summary>
        public IEnumerable<Tuple<Guid, Guid, PackageContent>> GetPackageContents(SearchOptions options, ProjectFile file) {
            using (file.BeginRead(true)) {
                foreach (Guid packageId in options.PackageIds) {
                    var package = client.Document.Packages.Find(packageId);
                    var variantIds = new List<Guid>();
                    variantIds.Add(Guid.Empty);
                    variantIds.AddRange(package.GetVariantIds(true));
                    foreach (Guid variantId in variantIds) {
                        var content = file.GetContent(packageId, variantId);
                        if (content == null) {
                            continue;
                        }
                        yield return new Tuple<Guid, Guid, PackageContent>(packageId, variantId, content);
                    }
                }
            }
        }
    }
}
