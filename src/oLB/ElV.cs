/*
 * Holds a default view plus an ordered list of additional ulx views, and keeps each view's
 * ParentAdaptiveViewSet pointing back at this set. Assigning AdaptiveViews rebuilds the list
 * through SetAdaptiveViews, reparents every view and raises countChangedHandlers with the old and
 * new counts. OnLoadComplete reruns the same rebuild after loading. Enumeration yields the default
 * view first and then the others. Lookups test the default view before searching the list.
 */
using FHt;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaratia.Platform;
using V56;
using fraD;
using FjO;
using JlK;
using MryA;
using SzW;
using bj2;
using dln;
using WeakEvents;
using kHp;
using Lraj;

namespace olb
{
	public class ElV : pryg, IEnumerable<ulx>, System.Collections.IEnumerable
	{
		public void wYbk(EventHandler<i5U<int>> handler)
		{
			this.countChangedHandlers.Add(handler, true);
		}

		public void DYbA(EventHandler<i5U<int>> handler)
		{
			this.countChangedHandlers.Remove(handler);
		}

		public Guid Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		/// <summary>
		/// Counts only the additional views, not the default one; -1 stands for a missing list.
		/// </summary>
		public int Count()
		{
			bool flag = this.adaptiveViews == null;
			int result;
			if (flag)
			{
				result = -1;
			}
			else
			{
				result = Enumerable.Count<ulx>(this.adaptiveViews);
			}
			return result;
		}

		public string zYbl()
		{
			// Starts with the default view's JYb8 value, then appends a separator and each
			// additional view's Name in list order.
			string text = this.DefaultAdaptiveView.JYb8();
			foreach (ulx view in this.AdaptiveViews)
			{
				text = text + xraI.qESJ(404070) + view.Name;
			}
			return text;
		}

		public ulx DefaultAdaptiveView
		{
			get
			{
				return this.defaultAdaptiveView;
			}
			set
			{
				this.defaultAdaptiveView = value;
				// Only the new default view is reparented; the view it replaces keeps its own
				// parent reference.
				this.defaultAdaptiveView.ParentAdaptiveViewSet = this;
			}
		}

		public PanelScrollbars qYbF()
		{
			return this.panelScrollbars;
		}

		public void tYbS(PanelScrollbars scrollbars)
		{
			this.panelScrollbars = scrollbars;
		}

		public ElV(rz2 parent, Guid id) : base(parent, id)
		{
			eraw.uYtZJ6();
			// Both collections are created here, so handlers can be added and views assigned as
			// soon as the object exists.
			this.countChangedHandlers = new WeakEvent<i5U<int>>();
			this.adaptiveViews = new List<ulx>();
		}

		public IEnumerable<ulx> eYby()
		{
			yield return this.DefaultAdaptiveView;
			foreach (ulx view in this.AdaptiveViews)
			{
				yield return view;
			}
		}

		public IEnumerable<ulx> AdaptiveViews
		{
			get
			{
				return this.adaptiveViews;
			}
			set
			{
				// The count is taken before and after the rebuild so handlers get both values;
				// replacing 2 views with 3 raises (2, 3). The event is raised even when the two
				// counts are equal.
				int num = -1;
				bool flag = this != null;
				if (flag)
				{
					num = this.Count();
				}
				this.SetAdaptiveViews(value);
				foreach (ulx view in this.adaptiveViews)
				{
					view.ParentAdaptiveViewSet = this;
				}
				int count = -1;
				bool flag2 = this != null;
				if (flag2)
				{
					count = this.Count();
				}
				this.countChangedHandlers.Raise(this, new i5U<int>(num, count));
			}
		}

		private void SetAdaptiveViews(IEnumerable<ulx> views)
		{
			// OnLoadComplete passes adaptiveViews itself as the input, and Clear runs only after
			// the input has gone through jHD.c2ed. The stored order comes from GjC.jYBx, which is
			// given the default view, not directly from the input.
			List<ulx> list = jHD.c2ed<ulx>(views);
			this.adaptiveViews.Clear();
			this.adaptiveViews.AddRange(new GjC(this.DefaultAdaptiveView, list).jYBx());
		}

		public IEnumerable<ulx> SYbq(ulx parentView)
		{
			foreach (ulx view in this.AdaptiveViews)
			{
				// The default view is never yielded, even when it matches.
				bool flag = view.gYNn() == parentView;
				if (flag)
				{
					yield return view;
				}
			}
		}

		public override string TypeName
		{
			get
			{
				return xraI.qESJ(299506);
			}
		}

		protected override void OnLoadComplete()
		{
			// Reapplies the ordering to the loaded list before base completion, without
			// reparenting the views or raising the count event.
			this.SetAdaptiveViews(this.adaptiveViews);
			base.OnLoadComplete();
		}

		public bool MYbY(ulx smallest)
		{
			// The == test skips the view itself, so smallest must only sort below every other
			// additional view according to CompareTo.
			return jHD.All<ulx>(this.AdaptiveViews, view => view == smallest || smallest.CompareTo(view) < 0);
		}

		public IEnumerator<ulx> GetEnumerator()
		{
			yield return this.DefaultAdaptiveView;
			foreach (ulx view in this.AdaptiveViews)
			{
				yield return view;
			}
		}

		IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public ulx kYbn(string name)
		{
			bool flag = this.DefaultAdaptiveView.JYb8() == name;
			ulx result;
			if (flag)
			{
				result = this.DefaultAdaptiveView;
			}
			else
			{
				// The default view is matched by JYb8; the other views are found through fj7.OYBy.
				result = fj7.OYBy(this.AdaptiveViews, name, true);
			}
			return result;
		}

		public ulx YYbc(Guid id, string name = null)
		{
			bool flag = id == this.DefaultAdaptiveView.Id;
			ulx result;
			if (flag)
			{
				result = this.DefaultAdaptiveView;
			}
			else
			{
				// When no view has this Id, the lookup falls back to the name, which may be null.
				ulx found = fj7.MYB5(this.AdaptiveViews, id, false);
				bool flag2 = found == null;
				if (flag2)
				{
					result = fj7.OYBy(this.AdaptiveViews, name, true);
				}
				else
				{
					result = found;
				}
			}
			return result;
		}

		public ulx mYbI(hlN reference)
		{
			return this.YYbc(reference.HYbG, reference.sYbO);
		}

		public static bool LYbE(object left, object right)
		{
			// Returns false when either side is null, even when both are. It compares only the
			// additional views, pairwise by Id and Name, and ignores the default view and the
			// set's own Id.
			bool flag = object.ReferenceEquals(left, null);
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = object.ReferenceEquals(right, null);
				if (flag2)
				{
					result = false;
				}
				else
				{
					List<ulx> list = jHD.c2ed<ulx>(((ElV)left).AdaptiveViews);
					List<ulx> list2 = jHD.c2ed<ulx>(((ElV)right).AdaptiveViews);
					bool flag3 = Enumerable.Count<ulx>(list) != Enumerable.Count<ulx>(list2);
					if (flag3)
					{
						result = false;
					}
					else
					{
						int i = 0;
						while (i < list.Count)
						{
							bool flag4 = list[i].Id != list2[i].Id;
							if (flag4)
							{
								return false;
							}
							bool flag5 = list[i].Name != list2[i].Name;
							if (flag5)
							{
								return false;
							}
							i++;
						}
						result = true;
					}
				}
			}
			return result;
		}

		public static bool tYbe(object left, object right)
		{
			bool flag = object.ReferenceEquals(left, null);
			bool result;
			if (flag)
			{
				// Unlike LYbE, this returns true when both sides are null. Otherwise it checks the
				// set Id, then the default views with QYbZ, then jHD.y2e4 over both lists, then
				// QYbZ for each index.
				result = object.ReferenceEquals(right, null);
			}
			else
			{
				bool flag2 = object.ReferenceEquals(right, null);
				if (flag2)
				{
					result = false;
				}
				else
				{
					bool flag3 = ((ElV)left).Id != ((ElV)right).Id;
					if (flag3)
					{
						result = false;
					}
					else
					{
						bool flag4 = !((ElV)left).DefaultAdaptiveView.QYbZ(((ElV)right).DefaultAdaptiveView);
						if (flag4)
						{
							result = false;
						}
						else
						{
							bool flag5 = !jHD.y2e4<ulx>(((ElV)left).AdaptiveViews, ((ElV)right).AdaptiveViews, false);
							if (flag5)
							{
								result = false;
							}
							else
							{
								int i = 0;
								while (i < Enumerable.Count(((ElV)left).AdaptiveViews))
								{
									bool flag6 = !jHD.S21S<ulx>(((ElV)left).AdaptiveViews, i).QYbZ(jHD.S21S<ulx>(((ElV)right).AdaptiveViews, i));
									if (flag6)
									{
										return false;
									}
									i++;
								}
								result = true;
							}
						}
					}
				}
			}
			return result;
		}

		private readonly WeakEvent<i5U<int>> countChangedHandlers;

		private Guid id;

		/// <summary>
		/// Holds the additional views only; the default view is kept separately in
		/// defaultAdaptiveView.
		/// </summary>
		private readonly List<ulx> adaptiveViews;

		private ulx defaultAdaptiveView;

		private PanelScrollbars panelScrollbars;
	}
}
