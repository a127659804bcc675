/*
 * Drives find and replace over a diagram's objects, page notes and annotations. BT0L stores the
 * options, sets up the shared TextSearcher and builds a lazy chain of matches. Next walks that
 * chain one step at a time, raising the result-found event for each match and a NotFound or Finish
 * marker at the end. Replace raises a replace request for the current match and then advances.
 * Searching happens only as the chain is pulled, and each step reads the object's text again.
 * fTvu, dTvW and DTvJ instead list matches across the package contexts of a file, and a change of
 * the editor's opened file either reruns or drops the running search.
 */
using System;
using System.Collections.Generic;

namespace FXl
{
    public partial class YXr
    {
        private SearchMatches.SearchMatchInfo _current;           //当前搜索到的匹配项
        /// <summary>
        /// Lazy enumerator over the chain built by BT0L; Next advances it, so Next must not run
        /// before BT0L has set it, and OnOpenedFileChanged sets it to null when the editor reports
        /// no cCAx.
        /// </summary>
        private IEnumerator<SearchMatches.SearchMatchInfo> _currentEnumerator;
        /// <summary>
        /// Matches delivered by Next since the last BT0L; Next uses zero to report NotFound rather
        /// than Finish.
        /// </summary>
        private int _currentCount = 0;

        /// <summary>
        /// Options of the running search; BT0L and OTvt overwrite it, and OnOpenedFileChanged
        /// returns early while it is null.
        /// </summary>
        private xJ7.PJQ _options;
        private readonly Ppf.opO _userClient;
        /// <summary>
        /// Shared by every search path: BT0L and OTvt set its term and case sensitivity, and
        /// because matches are produced lazily, a later OTvt call changes what the pending
        /// enumerator of BT0L finds on its next steps.
        /// </summary>
        private readonly Searching.TextSearcher _searcher;

        #region Events
        /// <summary>
        /// Receives each match and the NotFound or Finish markers raised by Next, and any match
        /// passed to qTvw.
        /// </summary>
        private readonly global::Events.WeakEvent<SearchEvents.SearchMatchEventArgs> _resultFoundEvent;
        /// <summary>
        /// Receives the replace requests sent by Replace and fTvu.
        /// </summary>
        private readonly global::Events.WeakEvent<NXU.cXX> _replaceEvent;
        private readonly rVz.qVm _changedEvent;

        public void WTvR(eX5.VXg handler)
        {
            _resultFoundEvent.Add(handler, true);
        }

        public void LTvx(eX5.VXg handler)
        {
            _resultFoundEvent.Remove(handler);
        }

        public void uTvi(zXI.kX1 handler)
        {
            _replaceEvent.Add(handler, true);
        }

        public void ITvg(zXI.kX1 handler)
        {
            _replaceEvent.Remove(handler);
        }

        public void jTvk(EventHandler handler)
        {
            _changedEvent.Add(handler, true);
        }

        public void PTv3(EventHandler handler)
        {
            _changedEvent.Remove(handler);
        }

        /// <summary>
        /// Raises the changed event with this object as sender and the caller's arguments; nothing
        /// else in this class raises it.
        /// </summary>
        public void nT0X(EventArgs e)
        {
            _changedEvent.Raise(this, e);
        }

        private void RaiseResultFound(SearchEvents.SearchMatchEventArgs args)
        {
            _resultFoundEvent.Raise(this, args);
        }

        private void RaiseReplace(NXU.cXX command)
        {
            _replaceEvent.Raise(this, command);
        }
        #endregion


        #region Ctor

        public YXr(Ppf.opO editor)
        {
            _searcher = new Searching.TextSearcher();
            _resultFoundEvent = new global::Events.WeakEvent<SearchEvents.SearchMatchEventArgs>();
            _replaceEvent = new global::Events.WeakEvent<NXU.cXX>();
            _changedEvent = new rVz.qVm();
            _userClient = editor;
            // Hands OnOpenedFileChanged to the editor's yCvh, which ties this search to the
            // editor's opened file.
            _userClient.yCvh(new EventHandler(OnOpenedFileChanged));
        }
        #endregion


        #region Search Bar
        private void OnOpenedFileChanged(object sender, EventArgs e)
        {
            // Clears the current match first, so a stale result does not outlive the file switch.
            SetCurrent(null);
            if (_options == null)
                return;

            // When the editor reports a cCAx the search is rerun against it; otherwise the whole
            // search state is dropped.
            if (_userClient.cCAx() != null)
            {
                // Options without an eTYC keep their state and are not rerun.
                if (_options.eTYC() == null)
                    return;

                // cCAx is used directly when it is a tJh; otherwise it must be a SFf whose Diagram
                // is taken, and any other type makes the cast throw InvalidCastException.
                pJE.tJh diagram = _userClient.cCAx() as pJE.tJh;
                if (diagram == null)
                    diagram = ((yFn.SFf)_userClient.cCAx()).Diagram;
                _options.uTYb(diagram);
                _options.gTY2(null);
                // After the diagram is passed to uTYb and null to gTY2, BT0L rebuilds the match
                // chain from the start.
                BT0L(_options);
                return;
            }

            // Forgets the enumerator, the options and the count, so later file changes return
            // early until BT0L runs again.
            _currentEnumerator = null;
            _options = null;
            _currentCount = 0;
        }

        /// <summary>
        /// Finds where the search begins: null when the selection from uTYV is null or empty,
        /// otherwise the top-left selected object by Comparer, passed through rJw.PJn.Q0sL.
        /// </summary>
        private YJv.oJ2 GetStartObject()
        {
            if (_options.uTYV() == null)
                return null;

            // Copied, so sorting does not reorder what uTYV returned.
            List<YJv.oJ2> selected = new List<YJv.oJ2>(_options.uTYV());
            if (selected.Count == 0)
                return null;

            SortByLocation(selected);
            return rJw.PJn.Q0sL(selected[0], false);
        }

        /// <summary>
        /// Starts a step-by-step search. Nothing is searched here; the lazy chain yields widgets
        /// from the start object first, then page notes when rT6h is set, the diagram is not an oFz
        /// and its Vmsi is a SFf, and then annotations when UTYA is set.
        /// </summary>
        public void BT0L(xJ7.PJQ options)
        {
            SetCurrent(null);
            _options = options;
            _searcher.SetTerm(options.nTY5());
            _searcher.SetCaseSensitive(options.sTYN());
            IEnumerable<SearchMatches.SearchMatchInfo> results = SearchWidgets(_options.eTYC().DiagramObjects, GetStartObject(), _options);
            yFn.SFf page = _options.eTYC().Vmsi() as yFn.SFf;
            if (options.rT6h() && !(_options.eTYC() is OYs.oFz) && page != null)
                results = Concat(results, SearchPageNotes(page, _options));
            // Annotations are added whenever UTYA is set, even with a null page, and in that case
            // SearchAnnotations yields nothing.
            if (options.UTYA())
                results = Concat(results, SearchAnnotations(page, _options));
            _currentEnumerator = results.GetEnumerator();
            // Resetting the count makes the first Next on an empty chain report NotFound.
            _currentCount = 0;
        }

        /// <summary>
        /// Builds the same lazy chain as BT0L minus annotations and returns it, leaving the current
        /// match, enumerator and count alone, though it does replace _options and the searcher
        /// settings.
        /// </summary>
        public IEnumerable<SearchMatches.SearchMatchInfo> OTvt(xJ7.PJQ fileOptions)
        {
            _options = fileOptions;
            _searcher.SetTerm(_options.nTY5());
            _searcher.SetCaseSensitive(_options.sTYN());
            IEnumerable<SearchMatches.SearchMatchInfo> results = SearchWidgets(fileOptions.eTYC().DiagramObjects, GetStartObject(), fileOptions);
            yFn.SFf page = _options.eTYC().Vmsi() as yFn.SFf;
            if (fileOptions.rT6h() && !(_options.eTYC() is OYs.oFz) && page != null)
                results = Concat(results, SearchPageNotes(page, _options));
            return results;
        }
        #endregion


        #region Replace Bar
        /// <summary>
        /// 计算偏值
        /// </summary>
        private int CalcOffset(List<SearchMatches.SearchMatchInfo> list, int index, string newText)
        {
            // Walks back from index over the run of entries that share the current match's source,
            // adding newText.Length minus the current match's length for each. Example: three
            // matches of a 3-character term in one object, replaced by 5 characters, give index 2
            // an offset of 2 × (5 − 3) = 4. The walk stops at the first entry with another source.
            int offset = 0;
            SearchMatches.SearchMatchInfo current = list[index];
            for (int i = index - 1; i >= 0 && list[i].GetSource() == current.GetSource(); --i)
            {
                offset += (newText.Length - current.GetLength());
            }
            return offset;
        }

        /// <summary>
        /// Replaces every match of the options in the file with newText. The matches are listed
        /// before the first replacement; one that follows others in the same object is moved by
        /// what the earlier replacements there added or removed (CalcOffset). Each replacement
        /// goes out as a replace request, as Replace sends the current one.
        /// </summary>
        public void fTvu(xJ7.PJQ options, string newText, qoX.Dop file)
        {
            List<SearchMatches.SearchMatchInfo> matches = new List<SearchMatches.SearchMatchInfo>(dTvW(options, file));
            for (int index = 0; index < matches.Count; index++)
            {
                SearchMatches.SearchMatchInfo match = matches[index];
                // The copy keeps type, source, owner, length and options; only the start moves, by
                // CalcOffset.
                SearchMatches.SearchMatchInfo moved = new SearchMatches.SearchMatchInfo(match.GetMatchType(), match.GetSource(), match.GetOwnerId(), match.GetStart() + CalcOffset(matches, index, newText), match.GetLength(), match.Options);
                // Extra values such as a stored property or note are copied key by key into the
                // moved match.
                foreach (KeyValuePair<string, object> value in match.GetValues())
                {
                    moved.GetValues()[value.Key] = value.Value;
                }
                RaiseReplace(new NXU.cXX(new SearchEntries.SearchMatchEntry(moved, newText)));
            }
        }

        /// <summary>
        /// 返回与Pojects相匹配的Diagram
        /// </summary>
        /// <param name="options">搜索条件</param>
        public IEnumerable<Tuple<Guid, Guid, zzz.yzm>> DTvJ(xJ7.PJQ options, qoX.Dop file)
        {
            // Because this is an iterator, the scope from W0db(true) stays open while the caller
            // keeps enumerating and is disposed when enumeration ends or the enumerator is
            // disposed.
            using (file.W0db(true))
            {
                foreach (Guid pkgId in options.RTY7())
                {
                    zzz.yzm pkgCtx;
                    // Each package id from RTY7 is looked up through the editor's
                    // PCAU().Q09P().Wm04.
                    vzf.wzO package = _userClient.PCAU().Q09P().Wm04(pkgId);
                    // Guid.Empty is tried first and then each id from rmhE(true), so the pair with
                    // Guid.Empty comes before the others of that package.
                    List<Guid> ids = new List<Guid>() { Guid.Empty };
                    ids.AddRange(package.rmhE(true));
                    foreach (Guid depPkgId in ids)
                    {
                        // Only pairs for which M09T returns a non-null context are yielded.
                        if ((pkgCtx = file.M09T(pkgId, depPkgId)) != null)
                        {
                            yield return new Tuple<Guid, Guid, zzz.yzm>(pkgId, depPkgId, pkgCtx);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattens, for each package context from DTvJ, the matches that LTvm finds for that
        /// context and its two ids; this stays lazy until a caller such as fTvu copies it into a
        /// list.
        /// </summary>
        public IEnumerable<SearchMatches.SearchMatchInfo> dTvW(xJ7.PJQ options, qoX.Dop file)
        {
            foreach (Tuple<Guid, Guid, zzz.yzm> diagram in DTvJ(options, file))
            {
                zzz.yzm pkgCtx = diagram.Item3;
                if (pkgCtx == null)
                    continue;

                foreach (SearchMatches.SearchMatchInfo result in LTvm(options, pkgCtx, diagram.Item1, diagram.Item2))
                {
                    yield return result;
                }
            }
        }

        /// <summary>
        /// 如果a比b大，返回大于0；如果a比b小，返回小于0；如果a和b相等，等于0
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private int Comparer(YJv.oJ2 a, YJv.oJ2 b)
        {
            // Orders by Y, then by X, returning only -1, 0 or 1. For example, a at (10, 5) and b
            // at (3, 5) share Y and differ in X by 7, so a sorts after b. Sorting with it runs top
            // to bottom, then left to right.
            double sortBy_Y, sortBy_X;
            sortBy_Y = a.Location.Y - b.Location.Y;
            sortBy_X = a.Location.X - b.Location.X;

            if (sortBy_Y == 0)
            {
                if (sortBy_X == 0)
                    return 0;

                return sortBy_X < 0 ? -1 : 1;
            }

            return sortBy_Y < 0 ? -1 : 1;
        }

        /// <summary>
        /// Lazily yields all of one and then all of two, disposing each enumerator when it is
        /// exhausted or when the caller stops early.
        /// </summary>
        private IEnumerable<T> Concat<T>(IEnumerable<T> one, IEnumerable<T> two)
        {
            using (IEnumerator<T> enumerator = one.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    yield return enumerator.Current;
                }
            }
            using (IEnumerator<T> enumerator2 = two.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    yield return enumerator2.Current;
                }
            }
        }
        #endregion


        private void SortByLocation(List<YJv.oJ2> objects)
        {
            // List.Sort is not stable, so objects at identical locations may come out in any
            // order.
            objects.Sort((obj1, obj2) => Comparer(obj1, obj2));
        }

        private bool IsAncestor(YJv.oJ2 ancestor, YJv.oJ2 obj)
        {
            // Walks up the R0Tc parents while they are oJ2, comparing each with ancestor by ==;
            // obj itself does not count, and a parent of any other type ends the walk with false.
            YJv.oJ2 parent = obj.R0Tc() as YJv.oJ2;
            while (parent != null)
            {
                if (parent == ancestor)
                    return true;
                parent = parent.R0Tc() as YJv.oJ2;
            }
            return false;
        }

        private IEnumerable<Matching.TextMatch> FindMatches<T>(T item, YgM.igb<T, string> selector)
        {
            // Each step calls selector and searches again, so text changed between steps is read
            // anew; the predicate given to bTuF keeps only matches whose Index is past the
            // previous start, and the loop ends when RTqu gives null.
            Matching.TextMatch match = Wgh.zgc.RTqu<Matching.TextMatch>(_searcher.Search(selector(item)));
            while (match != null)
            {
                yield return match;
                int lastStartIndex = match.Index;
                match = Wgh.zgc.RTqu<Matching.TextMatch>(Wgh.zgc.bTuF<Matching.TextMatch>(_searcher.Search(selector(item)), m => m.Index > lastStartIndex));
            }
        }

        private IEnumerable<SearchMatches.SearchMatchInfo> SearchAnnotations(yFn.SFf page, xJ7.PJQ options)
        {
            if (page == null)
                yield break;

            // Reads the notes from eTYC().xCcf() of _options, not of the options argument. Each
            // match has no source, uses the page's PackageId as owner and the term's length, and
            // carries the property and the note under two keys from bJku.
            foreach (YJW.mJD note in _options.eTYC().xCcf())
            {
                foreach (global::DocumentNames.DocumentNameProperty property in note.aTXC().cmld())
                {
                    // Copied for each property because FindMatches calls the selector again on
                    // every step.
                    string propName = property.Name;
                    foreach (Matching.TextMatch match in FindMatches(note, x => x.TTXJ(propName)))
                    {
                        SearchMatches.SearchMatchInfo result = new SearchMatches.SearchMatchInfo(Quaratia.Component.SearchMatchType.Annotation, null, page.PackageId, match.Index, options.nTY5().Length, options);
                        result.GetValues()[wxDc.FxDB.bJku(35578)] = property;
                        result.GetValues()[wxDc.FxDB.bJku(35608)] = note;
                        yield return result;
                    }
                }
            }
        }

        private IEnumerable<SearchMatches.SearchMatchInfo> SearchPageNotes(yFn.SFf page, xJ7.PJQ options)
        {
            if (page == null)
                yield break;

            // Like SearchAnnotations, but only over the page's own Annotation, with the page as
            // the match source and only the property stored.
            YJW.mJD annotation = page.Annotation;
            foreach (global::DocumentNames.DocumentNameProperty property in annotation.aTXC().cmld())
            {
                string propName = property.Name;
                foreach (Matching.TextMatch match in FindMatches(annotation, x => x.TTXJ(propName)))
                {
                    SearchMatches.SearchMatchInfo result = new SearchMatches.SearchMatchInfo(Quaratia.Component.SearchMatchType.PageNote, page, page.PackageId, match.Index, options.nTY5().Length, options);
                    result.GetValues()[wxDc.FxDB.bJku(35578)] = property;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// 搜索Scheme中的Text Object和Widget
        /// </summary>
        /// <param name="from">搜索的范围</param>
        /// <param name="startObj">开始搜索的对象</param>
        /// <param name="options">搜索条件</param>
        private IEnumerable<SearchMatches.SearchMatchInfo> SearchWidgets(IEnumerable<YJv.oJ2> from, YJv.oJ2 startObj, xJ7.PJQ options)
        {
            List<YJv.oJ2> tempObjects = new List<YJv.oJ2>(from);
            SortByLocation(tempObjects);

            // Skips ahead to the first sorted object that is startObj or one of its ancestors; if
            // none qualifies, startIndex reaches the count and this level yields nothing.
            int startIndex = 0;
            if (startObj != null)
            {
                while (startIndex < tempObjects.Count && tempObjects[startIndex] != startObj && !IsAncestor(tempObjects[startIndex], startObj))
                {
                    startIndex++;
                }
            }

            // For each object the order is: its text matches, then matches inside its InlineLink
            // children searched from their top-left with no start object, then its Name matches as
            // labels when UTYA is set.
            for (int index = startIndex; index < tempObjects.Count; index++)
            {
                YJv.oJ2 obj = tempObjects[index];

                foreach (Matching.TextMatch match in FindMatches(obj, x => x.Text))
                {
                    // Text matches use the match's own length, while label, note and annotation
                    // matches use the term's length.
                    yield return new SearchMatches.SearchMatchInfo(Quaratia.Component.SearchMatchType.TextObject, obj, obj.qCEh().PackageId, match.Index, match.Length, options);
                }

                // Call subobjects
                Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = obj as Quaratia.DocumentModel.Objects.IDiagramObjectContainer;
                if (container != null)
                {
                    foreach (SearchMatches.SearchMatchInfo result in SearchWidgets(LJz.DiagramObjectExtensions.WhereType<Quaratia.DocumentModel.Objects.InlineLink>(container.DiagramObjects), null, options))
                    {
                        yield return result;
                    }
                }

                if (options.UTYA())
                {
                    foreach (Matching.TextMatch match in FindMatches(obj, x => x.Name))
                    {
                        yield return new SearchMatches.SearchMatchInfo(Quaratia.Component.SearchMatchType.Label, obj, obj.qCEh().PackageId, match.Index, options.nTY5().Length, options);
                    }
                }
            }
        }

        #region Replace

        private void SetCurrent(SearchMatches.SearchMatchInfo newValue)
        {
            _current = newValue;
        }

        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="newText">新文本</param>
        /// <param name="client">客户端</param>
        public void Replace(string newText, Ppf.opO client)
        {
            // Only a current match produces a replace request, but ECA2 and Next run either way,
            // so Replace also advances when nothing is current.
            if (dTvq() != null)
                RaiseReplace(new NXU.cXX(new SearchEntries.SearchMatchEntry(dTvq(), newText)));
            client.ECA2();
            Next();
        }

        /// <summary>
        /// 反回当前搜索到的结果
        /// </summary>
        public SearchMatches.SearchMatchInfo dTvq()
        {
            return _current;
        }

        public void qTvw(SearchMatches.SearchMatchInfo result)
        {
            // Reports a match supplied by the caller without changing the current match or the
            // count.
            RaiseResultFound(new SearchEvents.SearchMatchEventArgs(result));
        }
        #endregion

        #region Operations

        /// <summary>
        /// 转到下一个匹配项
        /// </summary>
        public void Next()
        {
            // Each successful step counts the match, makes it current and reports it.
            if (_currentEnumerator.MoveNext())
            {
                _currentCount++;
                SetCurrent(_currentEnumerator.Current);
                RaiseResultFound(new SearchEvents.SearchMatchEventArgs(_currentEnumerator.Current));
                return;
            }

            // At the end the current match is cleared and a marker with index -1, length 0 and
            // Guid.Empty is raised: NotFound when this search produced nothing, Finish otherwise.
            // Later calls raise the same marker again, since only BT0L or a file change resets the
            // count.
            SetCurrent(null);
            if (_currentCount == 0)
            {
                RaiseResultFound(new SearchEvents.SearchMatchEventArgs(new SearchMatches.SearchMatchInfo(Quaratia.Component.SearchMatchType.NotFound, null, Guid.Empty, -1, 0, _options)));
                return;
            }
            RaiseResultFound(new SearchEvents.SearchMatchEventArgs(new SearchMatches.SearchMatchInfo(Quaratia.Component.SearchMatchType.Finish, null, Guid.Empty, -1, 0, _options)));
        }

        #endregion
    }
}
