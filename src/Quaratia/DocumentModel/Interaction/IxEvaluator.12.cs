/*
 * Holds repeater, path and state helpers for the interaction evaluator: it saves and restores
 * pending dirty work around nested runs, pushes disabled, selected and error flags down a widget
 * tree, and works out which repeater items are shown and in what order. n1VH starts from a
 * repeater's row ids, applies the filters and sorts stored under the current path i1VZ, then cuts
 * out one page. FilterItems judges each row through IsApplicable, which evaluates a clause inside
 * that item's context set up by PushItem and m1g7. CompareItems ranks rows with CompareValues,
 * CompareVersions and ParseDate. ExtendTrap and TrimTrap lengthen or shorten widget paths, and the
 * scoped helpers hand back disposables that restore fields, so they must be disposed innermost
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utils;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
	public partial class IxEvaluator
	{
		/// <summary>
		/// Build A's SaveDirtyState on C's paths: snapshots the dirty list and the action and group
		/// path maps, then clears them; disposing puts the snapshots back and drops what was
		/// gathered in between, so a nested run (a repeater item's cases) leaves the outer run's
		/// pending work alone.
		/// </summary>
		private IDisposable SaveDirtyState()
		{
			// The snapshots are copies because the live collections are cleared just below, and a
			// shared reference would be emptied along with them.
			List<WidgetPath> savedDirty = new List<WidgetPath>(n1IM);
			Dictionary<IxAction, List<WidgetPath>> savedLastAction = new Dictionary<IxAction, List<WidgetPath>>(z1VJ);
			Dictionary<int, List<WidgetPath>> savedLastCaseGroup = new Dictionary<int, List<WidgetPath>>(P1V2);
			n1IM.Clear();
			z1VJ.Clear();
			P1V2.Clear();
			return new DisposableAction(delegate
			{
				n1IM = savedDirty;
				z1VJ = savedLastAction;
				P1V2 = savedLastCaseGroup;
			}, null);
		}

		/// <summary>Whether the path waits on the dirty list (queued by EvalDelayed).</summary>
		private bool j1Vo(WidgetPath path)
		{
			return n1IM.Contains(path);
		}

		/// <summary>
		/// Pushes disabled, selected and error flags down a widget tree (build A's PropagateStates,
		/// on C's objects). A flag is only ever set here, never cleared, and a widget's own flag
		/// passes on to its subtree. Every panel state is visited, references inside their own
		/// context, and repeaters once per shown item.
		/// </summary>
		private void PropagateStates(IEnumerable<YJv.oJ2> objects, bool disabled = false, bool selected = false, bool error = false)
		{
			foreach (YJv.oJ2 item in objects)
			{
				if (disabled)
				{
					item.Disabled = true;
				}
				if (selected)
				{
					item.Selected = true;
				}
				if (error)
				{
					item.Error = true;
				}
				// A child inherits a flag if an ancestor passed it down or the widget already
				// carries it. A disabled layer holding an enabled widget therefore disables that
				// widget and its whole subtree.
				bool childDisabled = disabled || item.Disabled;
				bool childSelected = selected || item.Selected;
				bool childError = error || item.Error;
				if (item is DynamicPanel panel)
				{
					PropagateStates(panel.PanelDiagrams.SelectMany(state => state.DiagramObjects), childDisabled, childSelected, childError);
				}
				else if (item is Layer layer)
				{
					PropagateStates(layer.DiagramObjects, childDisabled, childSelected, childError);
				}
				else if (item is ReferenceDiagramObject reference)
				{
					// The using scope restores the previous reference context even if the
					// recursion throws.
					using (u1Vw(reference))
					{
						PropagateStates(reference.DiagramObjects, childDisabled, childSelected, childError);
					}
				}
				else if (item is Repeater repeater)
				{
					foreach (int itemId in n1VH(repeater))
					{
						using (u1Vw(repeater, itemId))
						{
							PropagateStates(repeater.DiagramObjects, childDisabled, childSelected, childError);
						}
					}
				}
			}
		}

        /// <summary>
        /// Returns the ids of the repeater's shown rows. Filters and sorts only apply when a
        /// current path is set. Paging applies unless PageNoLimit is set.
        /// </summary>
        public IEnumerable<int> n1VH(Repeater a)
        {
            UJo.BJY data = a.Data;
            List<int> ids = Enumerable.Range(0, data.lTjr()).ToList();

            if (i1VZ != null)
            {
                // Filters and sorts are looked up by a path made from the repeater's id and the
                // current path's two id lists, so the same repeater can hold different filters on
                // different pages or inside different references.
                WidgetPath key = new WidgetPath(a.Vmsi(), i1VZ.F0Ja(), i1VZ.H0JO(), a.EmsJ());
                if (r1IU.ContainsKey(key))
                {
                    // FilterItems removes ids from this list in place.
                    FilterItems(r1IU[key], a, ids);
                }
                if (I1I1.ContainsKey(key))
                {
                    List<Sort> sorts = I1I1[key];
                    ids = Wgh.zgc.iTq8<int>(ids, (x, y) => CompareItems(x, y, sorts, data));
                }
            }

            if (!a.PageNoLimit && ids.Count != 0)
            {
                // Ceiling division: 23 rows at 10 per page give 3 pages. A StartPage of 5 is
                // clamped to 3, so min is 20, and GetRange(20, Math.Min(10, 3)) returns the last 3
                // rows.
                int totalPages = ids.Count / a.ItemsPerPage;
                if (ids.Count % a.ItemsPerPage != 0)
                {
                    totalPages++;
                }
                int startPage = Math.Min(totalPages, a.StartPage);
                int size = ids.Count;
                int min = (startPage - 1) * a.ItemsPerPage;
                ids = ids.GetRange(min, Math.Min(a.ItemsPerPage, size - min));
            }

            return ids;
        }

        private void FilterItems(List<Filter> filters, Repeater repeater, List<int> ids)
        {
            if (!filters.Any())
            {
                return;
            }
            IEnumerable<Filter> allClauses = null;
            IEnumerable<IEnumerable<Filter>> orGroupClauses = null;
            // The combo type comes from the last filter in the list, whatever the earlier filters
            // say.
            FilterComboType comboType = filters.Last().FilterComboType;
            // In Smart mode, every clause without a column must hold, and the clauses on one
            // column form a group that needs at least one match (build A's lambdas awu.knb/knc).
            if (comboType == FilterComboType.Smart)
            {
                allClauses = filters.Where((Filter f) => string.IsNullOrEmpty(f.ColumnName));
                IEnumerable<Filter> orClauses = filters.Except(allClauses);
                var groupedOrClauses = orClauses.GroupBy((Filter f) => f.ColumnName);
                orGroupClauses = groupedOrClauses.Select(g => (IEnumerable<Filter>)g);
            }
            // Walks backwards so removals never shift entries not yet visited. ids starts as
            // 0..n-1, and only values at or above num can have been removed, so index num still
            // holds id num and num serves as the item id. If the combo type is not All, Any or
            // Smart, no branch continues and every row is removed.
            for (int num = ids.Count - 1; num >= 0; num--)
            {
                if (FilterComboType.All == comboType)
                {
                    if (MatchesAll(filters, repeater, num))
                    {
                        continue;
                    }
                }
                else if (FilterComboType.Any == comboType)
                {
                    if (MatchesAny(filters, repeater, num))
                    {
                        continue;
                    }
                }
                else if (comboType == FilterComboType.Smart && MatchesGroups(allClauses, orGroupClauses, repeater, num))
                {
                    continue;
                }
                ids.Remove(num);
            }
        }

        private bool MatchesAll(IEnumerable<Filter> conditions, Repeater repeater, int itemId)
        {
            return conditions.All((Filter c) => IsApplicable(c, repeater, itemId));
        }

        private bool MatchesAny(IEnumerable<Filter> conditions, Repeater repeater, int itemId)
        {
            return conditions.Any((Filter c) => IsApplicable(c, repeater, itemId));
        }

        private bool MatchesGroups(IEnumerable<Filter> allClauses, IEnumerable<IEnumerable<Filter>> orGroupClauses, Repeater repeater, int itemId)
        {
            // A row passes only if every column group has one applicable clause and all plain clauses
            // hold.
            if (!orGroupClauses.All(grp => grp.Any(clause => IsApplicable(clause, repeater, itemId))))
                return false;

            return MatchesAll(allClauses, repeater, itemId);
        }

		private bool IsApplicable(Filter filter, Repeater repeater, int itemId)
		{
			// The filter's state is applied first, and then both the item and the repeater context
			// are pushed, so that item-relative expressions in the query resolve against this row.
			SetState(filter.State, repeater, itemId);
			using (PushItem(repeater.EmsJ(), itemId))
			{
				using (m1g7(repeater, null))
				{
					Expr query = (filter.UseCondition ? filter.Condition : filter.Query);
					// The result counts as a match only when the evaluated text is "true",
					// ignoring case. Any other value, including an empty string, rejects the row.
					return Evaluate(query).ToLower() == "true";
				}
			}
		}

		private System.IDisposable m1g7(YJv.oJ2 target, CF6.oFZ path = null)
		{
			// The current repeater, target and path are captured so that disposing the returned
			// object can run restore.kni and put them back.
			IxEvaluator.aww restore = new IxEvaluator.aww();
			restore.knh = this;
			restore.oldRepeater = i1V0;
			restore.oldTarget = h1VR;
			restore.oldPath = G1V6;
			// The repeater is resolved from the path only when none is set yet and the path's two
			// id lists differ in length. IsApplicable passes no path, so it never takes this
			// branch.
			if (i1V0 == null && path != null && path.F0Ja().Count != path.H0JO().Count)
			{
				CF6.oFZ repeaterPath = new CF6.oFZ(path.Vmsi(), null, null, default(System.Guid));
				for (int index = 0; index < path.H0JO().Count; ++index)
				{
					// The shared prefix of both lists is copied over, and the first id where they
					// diverge, or the first extra entry in H0JO, is taken as the repeater's widget
					// id.
					if (index == path.F0Ja().Count || path.F0Ja()[index] != path.H0JO()[index])
					{
						repeaterPath.SetWidgetId(path.H0JO()[index]);
						break;
					}

					repeaterPath.F0Ja().Add(path.H0JO()[index]);
					repeaterPath.H0JO().Add(path.H0JO()[index]);
				}

				i1V0 = (Quaratia.DocumentModel.Objects.Repeater)GetWidgetAtPath(repeaterPath);
			}

			h1VR = target;
			G1V6 = (CF6.oFZ)i1VZ.Copy();
			G1V6.SetWidgetId(h1VR.EmsJ());
			return new YVS5.dVSP(new rVaK.dVau(restore.kni), null);
		}

		private int CompareItems(int a, int b, IEnumerable<Sort> sorts, UJo.BJY data)
		{
			// Sorts are tried last to first (the reversed list). The first non-zero comparison
			// decides, so earlier sorts only break ties.
			return Wgh.zgc.JT4o(sorts)
				.Select((Sort sort) => new Pair<Sort, int>(sort, CompareValues(data.eTLs(a, data.Columns.IndexOf(data.hTjH(sort.Column))).PTAL(), data.eTLs(b, data.Columns.IndexOf(data.hTjH(sort.Column))).PTAL(), sort)))
				.Select((Pair<Sort, int> pair) => pair.Second)
				.FirstOrDefault((int r) => r != 0);
		}

		private int CompareValues(string a, string b, Sort s)
		{
			int direction = s.Asc ? 1 : (-1);
			switch (s.Type)
			{
			case SortType.Int:
			{
				// An unparsable value ranks after a parsable one. The early returns skip the
				// direction factor, so that order holds for descending sorts too.
				if (!int.TryParse(b, out var result))
				{
					return -1;
				}
				if (!int.TryParse(a, out var result2))
				{
					return 1;
				}
				return (result2 - result) * direction;
			}
			case SortType.String:
			case SortType.StringCaseSensitive:
				// String compares both lowercased values, while StringCaseSensitive compares them
				// as given. Both use the current culture.
				if (s.Type == SortType.String)
				{
					a = a.ToLower();
					b = b.ToLower();
				}
				return string.Compare(a, b, StringComparison.CurrentCulture) * direction;
			case SortType.AlphaNumeric:
				return CompareVersions(a, b) * direction;
			case SortType.Date1:
			case SortType.Date2:
			{
				bool isDate1 = s.Type == SortType.Date1;
				Date? date = ParseDate(a, isDate1);
				Date? date2 = ParseDate(b, isDate1);
				// As with integers, an unparsable date goes last whatever the direction. Parsed
				// dates compare by year, then month, then day.
				if (!date2.HasValue)
				{
					return -1;
				}
				if (!date.HasValue)
				{
					return 1;
				}
				Date date3 = date.Value;
				Date date4 = date2.Value;
				int num = date3.Year - date4.Year;
				if (num == 0)
				{
					num = date3.Month - date4.Month;
				}
				if (num == 0)
				{
					num = date3.Day - date4.Day;
				}
				return num * direction;
			}
			default:
				return 0;
			}
		}

		private int CompareVersions(string aVersionString, string bVersionString)
		{
			if (aVersionString == bVersionString)
			{
				return 0;
			}
			// Compares dot-separated parts in order. "1.2" against "1.10" reaches 2 and 10, and
			// numeric comparison gives -1. A part that is not a number falls back to ordinal
			// string CompareTo.
			string[] aVersions = Regex.Split(aVersionString, "\\.");
			int aVersionCount = aVersions.Length;
			string[] bVersions = Regex.Split(bVersionString, "\\.");
			int bVersionCount = bVersions.Length;
			for (int i = 0; i < aVersionCount; i++)
			{
				if (i >= bVersionCount)
				{
					// When one value is a prefix of the other, the part-count difference decides:
					// "1.2" against "1.2.3" gives 3 - 2 = 1, so the longer value sorts first.
					return bVersionCount - aVersionCount;
				}
				string aStr = aVersions[i];
				string bStr = bVersions[i];
				if (aStr == bStr)
				{
					continue;
				}
				if (!int.TryParse(aStr, out var a) || !int.TryParse(bStr, out var result))
				{
					return aStr.CompareTo(bStr);
				}
				return a.CompareTo(result);
			}
			return bVersionCount - aVersionCount;
		}

		private Date? ParseDate(string date, bool isDate1)
		{
			string[] ls = date.Split('-');
			// The value is split on '/' only when it contains no '-'. Either way, exactly three
			// numeric parts are required.
			if (ls.Length == 1)
			{
				ls = date.Split('/');
			}
			if (ls.Length != 3)
			{
				return null;
			}
			// With isDate1 the parts are read in order 0, 1, 2. Otherwise they are read as 2, 0,
			// 1, so the final part supplies the first constructor argument.
			if (!int.TryParse(ls[isDate1 ? 0 : 2], out var result) || !int.TryParse(ls[isDate1 ? 1 : 0], out var result2) || !int.TryParse(ls[isDate1 ? 2 : 1], out var result3))
			{
				return null;
			}
			return new Date(result, result2, result3);
		}

		private WidgetPath ExtendTrap(WidgetPath last)
		{
			// The new path's F0Ja is the current path's F0Ja followed by last's F0Ja, and its
			// widget id is last's widget id.
			WidgetPath newTrap = new WidgetPath(i1VZ.Vmsi(), null, null, default(Guid));
			newTrap.F0Ja().AddRange(i1VZ.F0Ja());
			newTrap.F0Ja().AddRange(last.F0Ja());
			IEnumerable<Guid> path;
			// Uses the Oygw path when both paths end on the same id, and the Lygm path otherwise.
			// LastOrDefault: on the top page both lists are empty (Last threw there).
			if (i1VZ.F0Ja().LastOrDefault() == i1VZ.H0JO().LastOrDefault())
			{
				path = i1VZ.H0JO();
			}
			else
			{
				path = i1VZ.F0Ja();
			}
			IEnumerable<Guid> source = path;
			newTrap.H0JO().AddRange(source);
			newTrap.H0JO().AddRange(last.H0JO());
			newTrap.SetWidgetId(last.d0J3());
			return newTrap;
		}

		private WidgetPath TrimTrap(WidgetPath trap, bool copy = false)
		{
			if (copy)
			{
				// Copy keeps the caller's path unchanged. Without it, the path passed in is
				// trimmed in place.
				trap = (WidgetPath)trap.Copy();
			}
			if (!trap.F0Ja().Any())
			{
				return null;
			}
			// The innermost F0Ja id becomes the widget id and leaves F0Ja. For F0Ja [p1, p2] and
			// H0JO [p1, p2, x], the widget becomes p2 and F0Ja becomes [p1]. Because x differs
			// from p2 it is dropped, and then p2 is removed, leaving H0JO [p1].
			trap.SetWidgetId(trap.F0Ja().Last());
			trap.F0Ja().Remove(trap.d0J3());
			if (trap.H0JO().Last() != trap.d0J3())
			{
				trap.H0JO().RemoveAt(trap.H0JO().Count - 1);
			}
			// List.Remove removes only the first occurrence of the id.
			trap.H0JO().Remove(trap.d0J3());
			return trap;
		}
	}
}
