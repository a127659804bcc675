/*
 * Runs a find-and-replace over a diagram's objects, its page notes and its annotations. RV0x
 * stores the options, sets up the shared matcher and builds a lazy chain of results. Next advances
 * that chain one match at a time and raises ListChanging with each match, or with a Finish or
 * NotFound marker at the end. Replace raises DomainNameListChanging for the current match, calls
 * JLnW on the client, then advances. When the editor view changes, the active search is rebuilt
 * for the new diagram, or reset if no view remains.
 */
using System;
using System.Collections.Generic;
using Quaratia.Component;
using Quaratia.DocumentModel.Objects;

namespace BVe4
{
	public partial class EVe5
	{
		/// <summary>
		/// Options of the active search. Null means no search is running, so OnEditorViewChanged
		/// only clears the current result.
		/// </summary>
		private IIX4.cIX5 currentOptions;

		/// <summary>
		/// Built by RV0x. Next calls MoveNext on it without a null check, so RV0x must run before
		/// Next.
		/// </summary>
		private IEnumerator<WVeU.VVe1> resultEnumerator;

		/// <summary>
		/// Counts matches delivered since RV0x. A zero count at the end makes Next report NotFound
		/// instead of Finish.
		/// </summary>
		private int matchCount;

		private readonly rVnT.aVnH context;

		/// <summary>
		/// Holds the search settings from CVnp and tVn8. FindMatches queries it during enumeration,
		/// not when the sequence is built.
		/// </summary>
		private readonly HVnP.cVn6 matcher = new HVnP.cVn6();

		private readonly lIy9.WeakEvent<LVeS.LVeZ> listChangingHandlers = new lIy9.WeakEvent<LVeS.LVeZ>();

		private readonly lIy9.WeakEvent<nVea.CVel> domainNameListChangingHandlers = new lIy9.WeakEvent<nVea.CVel>();

		private readonly pIyO.SimpleWeakEvent finishSearchHandlers = new pIyO.SimpleWeakEvent();

		private WVeU.VVe1 currentResult;

		public event RVeR.tVeC ListChanging
		{
			add
			{
				this.listChangingHandlers.Add(value, true);
			}
			remove
			{
				this.listChangingHandlers.Remove(value);
			}
		}

		public event RVeP.EVe6 DomainNameListChanging
		{
			add
			{
				this.domainNameListChangingHandlers.Add(value, true);
			}
			remove
			{
				this.domainNameListChangingHandlers.Remove(value);
			}
		}

		public event EventHandler FinishSearchEvent
		{
			add
			{
				this.finishSearchHandlers.Add(value, true);
			}
			remove
			{
				this.finishSearchHandlers.Remove(value);
			}
		}

		public EVe5(rVnT.aVnH context)
		{
			this.context = context;
			// Registers OnEditorViewChanged with the context through qLng.
			this.context.qLng(new EventHandler(this.OnEditorViewChanged));
		}

		private void OnListChanging(LVeS.LVeZ x)
		{
			this.listChangingHandlers.Raise(this, x);
		}

		private void OnDomainNameListChanging(nVea.CVel x)
		{
			this.domainNameListChangingHandlers.Raise(this, x);
		}

		/// <summary>
		/// Public trigger that raises FinishSearchEvent to its registered handlers.
		/// </summary>
		public void SVe2(EventArgs x)
		{
			this.finishSearchHandlers.Raise(this, x);
		}

		private void OnEditorViewChanged(object sender, EventArgs e)
		{
			this.SetCurrentResult(null);
			if (this.currentOptions == null)
			{
				return;
			}
			// With no view left, the whole search state is dropped. Until RV0x runs again,
			// resultEnumerator stays null.
			if (this.context.fLer() == null)
			{
				this.resultEnumerator = null;
				this.currentOptions = null;
				this.matchCount = 0;
				return;
			}
			if (this.currentOptions.VIX2() == null)
			{
				return;
			}
			// fLer returns either the diagram itself or a gyUo whose Diagram is used. The cast on
			// the next line assumes it is one of the two.
			SIDp.xID2 diagram = this.context.fLer() as SIDp.xID2;
			if (diagram == null)
			{
				diagram = ((oyUQ.gyUo)this.context.fLer()).Diagram;
			}
			this.currentOptions.pIXp(diagram);
			this.currentOptions.sIZ1(null);
			// Restarts the search from the top of the new diagram and resets matchCount to zero.
			this.RV0x(this.currentOptions);
		}

		/// <summary>
		/// Copies sIZy, sorts it by location and returns the selectable widget of the first entry.
		/// Returns null when sIZy is null or empty.
		/// </summary>
		private eI6b.FI6j GetStartObject()
		{
			if (this.currentOptions.sIZy() == null)
			{
				return null;
			}
			List<eI6b.FI6j> list = new List<eI6b.FI6j>(this.currentOptions.sIZy());
			if (list.Count == 0)
			{
				return null;
			}
			this.SortByLocation(list);
			return qIpQ.WidgetTreeExtensions.GetSelectableWidget(list[0], false);
		}

		public void RV0x(IIX4.cIX5 options)
		{
			this.SetCurrentResult(null);
			this.currentOptions = options;
			this.matcher.CVnp(options.aIZO());
			this.matcher.tVn8(options.NIZq());
			IEnumerable<WVeU.VVe1> results = this.SearchObjects(this.currentOptions.VIX2().DiagramObjects, this.GetStartObject(), this.currentOptions);
			oyUQ.gyUo page = this.currentOptions.VIX2().FORD() as oyUQ.gyUo;
			// Page notes are searched only when KIZw is set, VIX2 is not an lyA4, and FORD returns
			// a gyUo.
			if (options.KIZw() && !(this.currentOptions.VIX2() is HyA8.lyA4) && page != null)
			{
				results = this.Concat<WVeU.VVe1>(results, this.SearchPageNotes(page, this.currentOptions));
			}
			// SearchAnnotations yields nothing when page is null, so this step is harmless without
			// a page.
			if (options.nIZi())
			{
				results = this.Concat<WVeU.VVe1>(results, this.SearchAnnotations(page, this.currentOptions));
			}
			// Nothing has been searched yet; matching happens as Next pulls items.
			this.resultEnumerator = results.GetEnumerator();
			this.matchCount = 0;
		}

		/// <summary>
		/// Lazy: the second sequence is not started until the first is exhausted.
		/// </summary>
		private IEnumerable<T> Concat<T>(IEnumerable<T> one, IEnumerable<T> two)
		{
			foreach (T item in one)
			{
				yield return item;
			}
			foreach (T item in two)
			{
				yield return item;
			}
		}

		public WVeU.VVe1 MV0j()
		{
			return this.currentResult;
		}

		private void SetCurrentResult(WVeU.VVe1 x)
		{
			this.currentResult = x;
		}

		public void uV0N(WVeU.VVe1 item)
		{
			this.OnListChanging(new LVeS.LVeZ(item));
		}

		/// <summary>
		/// Like RV0x, but without annotations and without touching the enumerator or the current
		/// result. It still overwrites currentOptions and the matcher, which any pending RV0x
		/// enumeration also reads.
		/// </summary>
		public IEnumerable<WVeU.VVe1> kV0c(IIX4.cIX5 options)
		{
			this.currentOptions = options;
			this.matcher.CVnp(this.currentOptions.aIZO());
			this.matcher.tVn8(this.currentOptions.NIZq());
			IEnumerable<WVeU.VVe1> results = this.SearchObjects(options.VIX2().DiagramObjects, this.GetStartObject(), options);
			oyUQ.gyUo page = this.currentOptions.VIX2().FORD() as oyUQ.gyUo;
			if (options.KIZw() && !(this.currentOptions.VIX2() is HyA8.lyA4) && page != null)
			{
				results = this.Concat<WVeU.VVe1>(results, this.SearchPageNotes(page, this.currentOptions));
			}
			return results;
		}

		/// <summary>
		/// Example: with three matches, the first three calls raise those matches. The fourth
		/// raises Finish. With no matches, the first call raises NotFound. Once the results are
		/// exhausted, every further call raises Finish or NotFound again.
		/// </summary>
		public void Next()
		{
			if (this.resultEnumerator.MoveNext())
			{
				this.matchCount++;
				this.SetCurrentResult(this.resultEnumerator.Current);
				this.OnListChanging(new LVeS.LVeZ(this.resultEnumerator.Current));
				return;
			}
			this.SetCurrentResult(null);
			if (this.matchCount != 0)
			{
				this.OnListChanging(new LVeS.LVeZ(new WVeU.VVe1(SearchMatchType.Finish, null, Guid.Empty, -1, 0, this.currentOptions)));
				return;
			}
			this.OnListChanging(new LVeS.LVeZ(new WVeU.VVe1(SearchMatchType.NotFound, null, Guid.Empty, -1, 0, this.currentOptions)));
		}

		public void Replace(string newText, rVnT.aVnH client)
		{
			// Without a current result, only JLnW runs before advancing.
			if (this.MV0j() != null)
			{
				this.OnDomainNameListChanging(new nVea.CVel(new eVef.XVeQ(this.MV0j(), newText)));
			}
			client.JLnW();
			this.Next();
		}

		/// <summary>
		/// Sorts top to bottom, then left to right. For example, (10,5) sorts before (0,8) because
		/// 5 &lt; 8, and at equal Y the smaller X comes first.
		/// </summary>
		private void SortByLocation(List<eI6b.FI6j> list)
		{
			list.Sort(delegate(eI6b.FI6j obj1, eI6b.FI6j obj2)
			{
				double dy = obj1.Location.Y - obj2.Location.Y;
				if (dy != 0.0)
				{
					return dy < 0.0 ? -1 : 1;
				}
				double dx = obj1.Location.X - obj2.Location.X;
				if (dx == 0.0)
				{
					return 0;
				}
				return dx < 0.0 ? -1 : 1;
			});
		}

		private IEnumerable<WVeU.VVe1> SearchAnnotations(oyUQ.gyUo page, IIX4.cIX5 options)
		{
			if (page == null)
			{
				yield break;
			}
			// Checks the value of every field of every widget from LLCS. Each result carries the
			// page's PackageId, no object, and the search text's length as its length.
			foreach (mIKp.QIK2 widget in this.currentOptions.VIX2().LLCS())
			{
				foreach (aAHd.DAHt field in widget.fIl3().hA9p())
				{
					string propName = field.Name;
					foreach (AVnk.PVna match in this.FindMatches<mIKp.QIK2>(widget, x => x.GIlc(propName)))
					{
						WVeU.VVe1 result = new WVeU.VVe1(SearchMatchType.Annotation, null, page.PackageId, match.gVn7, options.aIZO().Length, options);
						// The matched field and widget are stored in the result's eVe3 dictionary
						// for later use.
						result.eVe3()[lLQ0.ELQe.ULf1(34432)] = field;
						result.eVe3()[lLQ0.ELQe.ULf1(34462)] = widget;
						yield return result;
					}
				}
			}
		}

		private IEnumerable<WVeU.VVe1> SearchPageNotes(oyUQ.gyUo page, IIX4.cIX5 options)
		{
			if (page == null)
			{
				yield break;
			}
			// Same scheme as SearchAnnotations, applied to the page's own annotation. The page is
			// the result's object, and only the field is stored.
			mIKp.QIK2 notes = page.Annotation;
			foreach (aAHd.DAHt field in notes.fIl3().hA9p())
			{
				string propName = field.Name;
				foreach (AVnk.PVna match in this.FindMatches<mIKp.QIK2>(notes, x => x.GIlc(propName)))
				{
					WVeU.VVe1 result = new WVeU.VVe1(SearchMatchType.PageNote, page, page.PackageId, match.gVn7, options.aIZO().Length, options);
					result.eVe3()[lLQ0.ELQe.ULf1(34432)] = field;
					yield return result;
				}
			}
		}

		private bool IsAncestor(eI6b.FI6j ancestor, eI6b.FI6j obj)
		{
			// Starts from obj's parent, so obj never counts as its own ancestor.
			eI6b.FI6j parent = obj.wI8j() as eI6b.FI6j;
			while (parent != null)
			{
				if (parent == ancestor)
				{
					return true;
				}
				parent = parent.wI8j() as eI6b.FI6j;
			}
			return false;
		}

		private IEnumerable<AVnk.PVna> FindMatches<T>(T item, LVaf.gVah<T, string> selector)
		{
			// The selector runs again on each step, so the text is read fresh each time. Each
			// later match must start after the previous one. For example, with starts at 2 and 7,
			// this yields 2, then 7, then stops when WV7Y returns null.
			AVnk.PVna match = eVaz.mVap.WV7Y<AVnk.PVna>(this.matcher.Search(selector.Invoke(item)));
			while (match != null)
			{
				int lastStartIndex;
				yield return match;
				lastStartIndex = match.gVn7;
				match = eVaz.mVap.WV7Y<AVnk.PVna>(eVaz.mVap.CVkx<AVnk.PVna>(this.matcher.Search(selector.Invoke(item)), m => m.gVn7 > lastStartIndex));
			}
		}

		private IEnumerable<WVeU.VVe1> SearchObjects(IEnumerable<eI6b.FI6j> from, eI6b.FI6j startObj, IIX4.cIX5 options)
		{
			List<eI6b.FI6j> objects = new List<eI6b.FI6j>(from);
			this.SortByLocation(objects);
			int startIndex = 0;
			if (startObj != null)
			{
				// Skips ahead to the first object that is startObj or contains it. If there is
				// none, startIndex ends at Count and nothing is yielded.
				while (startIndex < objects.Count && objects[startIndex] != startObj && !this.IsAncestor(objects[startIndex], startObj))
				{
					startIndex++;
				}
			}
			for (int i = startIndex; i < objects.Count; i++)
			{
				eI6b.FI6j obj = objects[i];
				foreach (AVnk.PVna match in this.FindMatches<eI6b.FI6j>(obj, x => x.Text))
				{
					yield return new WVeU.VVe1(SearchMatchType.TextObject, obj, obj.PFrl().PackageId, match.gVn7, match.cVnD, options);
				}
				// Nested objects, filtered by SelectionTypeFilter<InlineLink>, are searched after
				// this object's text and before its label. They are searched from their own start,
				// with no start object.
				IDiagramObjectContainer container = obj as IDiagramObjectContainer;
				if (container != null)
				{
					foreach (WVeU.VVe1 item in this.SearchObjects(eIpl.DiagramObjectExtensions.SelectionTypeFilter<InlineLink>(container.DiagramObjects), null, options))
					{
						yield return item;
					}
				}
				// Names are searched as labels only under the same nIZi flag that enables
				// annotations.
				if (options.nIZi())
				{
					foreach (AVnk.PVna match in this.FindMatches<eI6b.FI6j>(obj, x => x.Name))
					{
						yield return new WVeU.VVe1(SearchMatchType.Label, obj, obj.PFrl().PackageId, match.gVn7, options.aIZO().Length, options);
					}
				}
			}
		}

		public IEnumerable<WVeU.VVe1> eV0s(IIX4.cIX5 options, Jymw.IymE file)
		{
			// Flattens GV0H and hands each page id, package id and context to pV0F. Contexts that
			// are null are skipped.
			foreach (Tuple<Guid, Guid, OOa2.PackageContext> package in this.GV0H(options, file))
			{
				OOa2.PackageContext packageContext = package.Item3;
				if (packageContext == null)
				{
					continue;
				}
				foreach (WVeU.VVe1 item in this.pV0F(options, packageContext, package.Item1, package.Item2))
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// Adds newText.Length minus the current result's NVei once for each directly preceding
		/// result with the same OVeL. For example, with two such results, newText of length 5 and
		/// NVei of 3, the shift is 4.
		/// </summary>
		private int GetReplaceShift(List<WVeU.VVe1> results, int index, string newText)
		{
			int shift = 0;
			WVeU.VVe1 result = results[index];
			int i = index - 1;
			while (i >= 0 && results[i].OVeL() == result.OVeL())
			{
				shift += newText.Length - result.NVei();
				i--;
			}
			return shift;
		}

		public IEnumerable<Tuple<Guid, Guid, OOa2.PackageContext>> GV0H(IIX4.cIX5 options, Jymw.IymE file)
		{
			// The scope from tyhq is disposed only when the enumeration completes or its
			// enumerator is disposed.
			using (file.tyhq(true))
			{
				foreach (Guid pageId in options.PIZx())
				{
					this.context.QLna().gyor().gODS(pageId);
					List<Guid> ids = new List<Guid>();
					// cyhl is tried first with Guid.Empty and then with each id from JOEh for that
					// page.
					ids.Add(Guid.Empty);
					ids.AddRange(file.GyhJ().JOEh(pageId));
					foreach (Guid id in ids)
					{
						OOa2.PackageContext packageContext = file.cyhl(pageId, id);
						if (packageContext == null)
						{
							continue;
						}
						yield return new Tuple<Guid, Guid, OOa2.PackageContext>(pageId, id, packageContext);
					}
				}
			}
		}
	}
}
